// Stand-in for the Android device and its system: it installs one app (its resources, strings and
// manifest beside the app's build output), keeps the activity stack, the open dialogs and the status
// bar, builds the app's layout files into views and delivers broadcasts to the app's receivers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Net;
using Android.Telephony;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public static class Device
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
		static readonly string folder = AppContext.BaseDirectory;
		static Dictionary<string, string> strings;
		static readonly NotificationManager notificationManager = new NotificationManager();

		public static Assembly App { get; private set; }
		public static Type Resource { get; private set; }
		public static string PackageName { get; private set; }
		public static bool Background { get; private set; }
		public static List<Activity> Activities { get; } = new List<Activity>();
		public static List<Dialog> Dialogs { get; } = new List<Dialog>();
		public static List<KeyValuePair<int, Notification>> StatusBar { get; } = new List<KeyValuePair<int, Notification>>();
		public static Activity Top => Activities.LastOrDefault();

		/// <summary>Installs the app and starts its launcher activity.</summary>
		public static void Start(Assembly app)
		{
			App = app;
			Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create); // the app's files folder
			Resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetMethod("UpdateIdValues") != null);
			foreach (var reference in app.GetReferencedAssemblies())
				Assembly.Load(reference);
			strings = XDocument.Load(Path.Combine(folder, "Resources", "values", "Strings.xml")).Root.Elements("string")
				.ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
			PackageName = (string)XDocument.Load(Path.Combine(folder, "Properties", "AndroidManifest.xml")).Root.Attribute("package");
			Application.Context = new Application();
			Open();
		}

		public static Intent LaunchIntent() =>
			new Intent(Application.Context, App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));

		public static void StartActivity(Intent intent)
		{
			// Always makes a new instance and ignores launch flags such as ClearTop or SingleTop,
			// which Android honours.
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			if (Top != null && Top.Resumed)
				Top.Pause();
			Activities.Add(activity);
			activity.Create();
			if (Top == activity)
				activity.Resume();
		}

		/// <summary>Back: closes the open dialog, else finishes (destroys) the top activity and resumes the one under it.</summary>
		public static void Back()
		{
			if (Dialogs.Count > 0)
			{
				Dialogs.Last().Dismiss();
				return;
			}
			var top = Top;
			if (top == null)
				return;
			if (top.Resumed)
				top.Pause();
			Activities.Remove(top);
			top.Destroy();
			if (Top != null && !Background)
				Top.Resume();
		}

		/// <summary>Home: the app goes to the background, its top activity pauses.</summary>
		public static void Home()
		{
			Background = true;
			if (Top != null && Top.Resumed)
				Top.Pause();
		}

		/// <summary>The app comes back: its top activity resumes, or the launcher activity starts.</summary>
		public static void Open()
		{
			Background = false;
			if (Top == null)
				StartActivity(LaunchIntent());
			else if (!Top.Resumed)
				Top.Resume();
		}

		/// <summary>Taps the newest notification of the status bar.</summary>
		public static void TapNotification()
		{
			var notification = StatusBar.Last().Value;
			if (notification.AutoCancel)
				StatusBar.RemoveAt(StatusBar.Count - 1);
			Background = false;
			notification.ContentIntent?.Send();
		}

		/// <summary>Delivers the intent to each receiver of the app whose intent filter holds its action.</summary>
		public static void SendBroadcast(Context context, Intent intent)
		{
			var self = typeof(Device).Assembly.GetName().Name;
			// The receiver's Permission is not checked here. Android delivers only broadcasts from
			// senders that hold it.
			var receivers = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a.GetReferencedAssemblies().Any(r => r.Name == self))
				.SelectMany(a => a.GetTypes())
				.Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract && t.IsDefined(typeof(BroadcastReceiverAttribute))
					&& t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action)));
			foreach (var receiver in receivers.ToList())
				((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(context, intent);
		}

		public static object GetSystemService(string name) => name switch
		{
			Context.ConnectivityService => new ConnectivityManager(),
			Context.TelephonyService => new TelephonyManager(),
			Context.NotificationService => notificationManager,
			_ => null
		};

		public static string Label(Type activity) => Text(activity.GetCustomAttribute<ActivityAttribute>()?.Label);

		/// <summary>The value of the app's Resource.KIND.NAME field.</summary>
		public static int Value(string kind, string name) => (int)Resource.GetNestedType(kind).GetField(name).GetValue(null);

		/// <summary>The name of the app's Resource.KIND field holding that value.</summary>
		public static string Name(string kind, int value) =>
			Resource.GetNestedType(kind).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == value)?.Name;

		/// <summary>Builds the views of the layout file Resources/layout/NAME.axml, NAME being the layout's field name.</summary>
		public static View Inflate(int layout) =>
			Build(XDocument.Load(Path.Combine(folder, "Resources", "layout", Name("Layout", layout) + ".axml")).Root);

		static View Build(XElement element)
		{
			var name = element.Name.LocalName;
			// An element naming no known view becomes a plain ViewGroup, where Android's inflater
			// throws instead.
			var type = typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name) ?? typeof(ViewGroup);
			var view = (View)Activator.CreateInstance(type);
			var id = (string)element.Attribute(android + "id");
			if (id != null)
				view.Id = Value("Id", id.Substring(id.IndexOf('/') + 1));
			if (view is TextView textView)
				textView.Text = Text((string)element.Attribute(android + "text"));
			view.Tag = Text((string)element.Attribute(android + "tag"));
			foreach (var child in element.Elements())
				((ViewGroup)view).AddView(Build(child));
			return view;
		}

		static string Text(string value) => value != null && value.StartsWith("@string/") ? strings[value.Substring(8)] : value;
	}
}
