// Stand-in for Xamarin.Android's Mono.Android bindings, namespaces Android.Content and
// Android.Content.PM: contexts, intents with their extras, broadcast receivers and the package manager.
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Android.Content
{
	public class Context
	{
		public const string ConnectivityService = "connectivity";
		public const string NotificationService = "notification";
		public const string TelephonyService = "phone";

		public Context ApplicationContext => Application.Context;
		public ContentResolver ContentResolver { get; } = new ContentResolver();
		public PackageManager PackageManager { get; } = new PackageManager();
		public string PackageName => Device.PackageName;

		public object GetSystemService(string name) => Device.GetSystemService(name);
		public void StartActivity(Intent intent) => Device.StartActivity(intent);
		public void SendBroadcast(Intent intent) => Device.SendBroadcast(this, intent);
	}

	public class ContentResolver { }

	public abstract class BroadcastReceiver
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000, SingleTop = 0x20000000 }

	public class Intent
	{
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";

		public Intent(string action) { Action = action; }
		public Intent(Context context, Type type) { Component = type; }

		public string Action { get; }
		public Type Component { get; }
		public ActivityFlags Flags { get; private set; }
		public Bundle Extras { get; private set; }

		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent PutExtra(string name, string value) => Put(name, value);
		public Intent PutExtra(string name, bool value) => Put(name, value);
		public string GetStringExtra(string name) => Extras?.Get(name) as string;
		public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.Get(name) is bool value ? value : defaultValue;

		Intent Put(string name, object value)
		{
			Extras ??= new Bundle();
			Extras.Put(name, value);
			return this;
		}
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}
}

namespace Android.Content.PM
{
	public class PackageManager
	{
		/// <summary>
		/// Only the app's own package gives an intent in this stub, and any other gives null,
		/// whereas Android returns the launch intent of any installed package that has one.
		/// </summary>
		public Intent GetLaunchIntentForPackage(string packageName) => packageName == Device.PackageName ? Device.LaunchIntent() : null;
	}
}
