// Stand-in for Xamarin.Android's Mono.Android bindings, namespace Android.App: activities, the
// application context, dialogs, pending intents and notifications, as the stand-in device runs them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public string Permission { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
		public string[] Categories { get; set; }
	}

	public class Application : Context
	{
		public static Context Context { get; internal set; }
	}

	public class Activity : Context
	{
		internal bool Resumed;

		public Intent Intent { get; set; }
		public Window Window { get; } = new Window();
		public LayoutInflater LayoutInflater => LayoutInflater.From(this);
		public View ContentView { get; private set; }
		public string Title => Window.Title ?? Device.Label(GetType());

		protected virtual void OnCreate(Bundle savedInstanceState) { }
		protected virtual void OnResume() { }
		protected virtual void OnPause() { }
		protected virtual void OnDestroy() { }

		public void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);
		public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
		/// <summary>
		/// This stub runs the action at once on the calling thread, whereas Android posts it to the
		/// UI thread when it is called from another thread.
		/// </summary>
		public void RunOnUiThread(Action action) => action();

		internal void Create() => OnCreate(null);
		internal void Resume() { Resumed = true; OnResume(); }
		internal void Pause() { Resumed = false; OnPause(); }
		internal void Destroy() => OnDestroy();
	}

	public class Dialog
	{
		public void Show() => Device.Dialogs.Add(this);
		public void Dismiss() => Device.Dialogs.Remove(this);
	}

	public class AlertDialog : Dialog
	{
		public string Message { get; private set; }
		public View View { get; private set; }
		public List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; } = new();

		/// <summary>Presses the button with that text: the dialog goes, then the button's handler runs.</summary>
		public void Press(string text)
		{
			var button = Buttons.Find(b => b.Text == text);
			if (button.Text == null)
				throw new ArgumentException("no button " + text);
			Dismiss();
			button.Handler?.Invoke(this, new DialogClickEventArgs(button.Which));
		}

		public class Builder : IDisposable
		{
			readonly AlertDialog dialog = new AlertDialog();

			public Builder(Context context) { }
			public Builder SetMessage(string message) { dialog.Message = message; return this; }
			public Builder SetView(View view) { dialog.View = view; return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -1, handler);
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -2, handler);
			public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -3, handler);
			public Builder SetInverseBackgroundForced(bool forced) => this;
			/// <summary>
			/// Cancelable is ignored here, and Device.Back dismisses any dialog; on Android a
			/// non-cancelable dialog ignores Back.
			/// </summary>
			public Builder SetCancelable(bool cancelable) => this;
			public AlertDialog Create() => dialog;
			public void Dispose() { }

			Builder Button(string text, int which, EventHandler<DialogClickEventArgs> handler)
			{
				dialog.Buttons.Add((text, which, handler));
				return this;
			}
		}
	}

	[Flags]
	public enum PendingIntentFlags { UpdateCurrent = 0x08000000 }

	public class PendingIntent
	{
		PendingIntent(Intent intent) { Intent = intent; }
		public Intent Intent { get; }
		/// <summary>
		/// The requestCode and flags are ignored here and each call makes a new pending intent; on
		/// Android they decide whether a matching pending intent is reused or has its extras
		/// updated.
		/// </summary>
		public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
		public void Send() => Application.Context.StartActivity(Intent);
	}

	public class Notification
	{
		public int SmallIcon, Number;
		public string ContentTitle, ContentText, SubText;
		public PendingIntent ContentIntent;
		public bool AutoCancel, Ongoing;
	}

	public class NotificationManager
	{
		public void Notify(int id, Notification notification)
		{
			Device.StatusBar.RemoveAll(n => n.Key == id);
			Device.StatusBar.Add(new KeyValuePair<int, Notification>(id, notification));
		}
	}
}
