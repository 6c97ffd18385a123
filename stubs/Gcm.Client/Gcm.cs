// Stand-in for the Gcm.Client component (Xamarin's client of Google Cloud Messaging) and Google's GCM
// service: the device's registration id is kept in a file under the Personal folder, and registration
// and message intents are broadcast to the app's receiver, which hands them to its GcmServiceBase.
using System;
using System.IO;
using Android.Content;

namespace Gcm.Client
{
	public static class Constants
	{
		public const string PERMISSION_GCM_INTENTS = "com.google.android.c2dm.permission.SEND";
		public const string INTENT_FROM_GCM_REGISTRATION_CALLBACK = "com.google.android.c2dm.intent.REGISTRATION";
		public const string INTENT_FROM_GCM_MESSAGE = "com.google.android.c2dm.intent.RECEIVE";
		public const string INTENT_FROM_GCM_LIBRARY_RETRY = "com.google.android.gcm.intent.RETRY";
		public const string EXTRA_REGISTRATION_ID = "registration_id";
		public const string EXTRA_UNREGISTERED = "unregistered";
		public const string EXTRA_ERROR = "error";
		public const string ERROR_SERVICE_NOT_AVAILABLE = "SERVICE_NOT_AVAILABLE";
	}

	public static class GcmClient
	{
		static string RegistrationFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "gcm_registration_id");

		/// <summary>
		/// Does nothing in this stub, whereas Gcm.Client's CheckDevice throws when the device
		/// cannot use GCM, and its CheckManifest throws when the manifest lacks the GCM entries.
		/// </summary>
		public static void CheckDevice(Context context) { }

		public static void CheckManifest(Context context) { }

		/// <summary>
		/// This stub ignores the sender ids, makes the id on the spot and broadcasts it straight
		/// back, whereas with GCM the id arrives later from Google's service.
		/// </summary>
		public static void Register(Context context, params string[] senderIds)
		{
			var registrationId = "APA91b" + Guid.NewGuid().ToString("N");
			File.WriteAllText(RegistrationFile, registrationId);
			Callback(context, Constants.EXTRA_REGISTRATION_ID, registrationId);
		}

		public static void UnRegister(Context context)
		{
			var registrationId = GetRegistrationId(context);
			File.Delete(RegistrationFile);
			Callback(context, Constants.EXTRA_UNREGISTERED, registrationId);
		}

		public static string GetRegistrationId(Context context) => File.Exists(RegistrationFile) ? File.ReadAllText(RegistrationFile) : "";

		public static bool IsRegistered(Context context) => GetRegistrationId(context) != "";

		static void Callback(Context context, string extra, string value)
		{
			var intent = new Intent(Constants.INTENT_FROM_GCM_REGISTRATION_CALLBACK);
			intent.PutExtra(extra, value);
			context.SendBroadcast(intent);
		}
	}

	public abstract class GcmBroadcastReceiverBase<TService> : BroadcastReceiver where TService : GcmServiceBase, new()
	{
		public override void OnReceive(Context context, Intent intent) => new TService().HandleIntent(context, intent);
	}

	public abstract class GcmServiceBase
	{
		protected GcmServiceBase(params string[] senderIds) { }

		protected abstract void OnRegistered(Context context, string registrationId);
		protected abstract void OnUnRegistered(Context context, string registrationId);
		protected abstract void OnMessage(Context context, Intent intent);
		protected abstract void OnError(Context context, string errorId);
		protected virtual bool OnRecoverableError(Context context, string errorId) => true;

		internal void HandleIntent(Context context, Intent intent)
		{
			var error = intent.GetStringExtra(Constants.EXTRA_ERROR);
			if (intent.Action == Constants.INTENT_FROM_GCM_MESSAGE)
				OnMessage(context, intent);
			else if (error == Constants.ERROR_SERVICE_NOT_AVAILABLE)
				OnRecoverableError(context, error);
			else if (error != null)
				OnError(context, error);
			else if (intent.GetStringExtra(Constants.EXTRA_UNREGISTERED) != null)
				OnUnRegistered(context, intent.GetStringExtra(Constants.EXTRA_UNREGISTERED));
			else
				OnRegistered(context, intent.GetStringExtra(Constants.EXTRA_REGISTRATION_ID));
		}
	}

	public class Resource
	{
		public class String
		{
			public static int library_name;
		}
	}
}
