/*
 * Android broadcast receiver that passes GCM messages, registration callbacks, retry intents and
 * boot-completed events to GcmService through the Gcm.Client base class, and only from senders
 * that hold the GCM permission.
 */
using Android.App;
using Android.Content;
using Gcm.Client;

using System;


namespace ZENVEFEN.Capataz.Comunicacion.Mob.Android
{
	[BroadcastReceiver(Permission = Constants.PERMISSION_GCM_INTENTS)]
	[IntentFilter( new[] { Intent.ActionBootCompleted } )]
	[IntentFilter( new[] { Constants.INTENT_FROM_GCM_LIBRARY_RETRY } , Categories = new[] { "@PACKAGE_NAME@" } )]
	[IntentFilter( new[] { Constants.INTENT_FROM_GCM_REGISTRATION_CALLBACK } , Categories = new[] { "@PACKAGE_NAME@" } )]
	[IntentFilter( new[] { Constants.INTENT_FROM_GCM_MESSAGE } , Categories = new[] { "@PACKAGE_NAME@" } )]
	public class GcmBroadcastReceiver : GcmBroadcastReceiverBase<GcmService>
	{
		// Android needs a public parameterless constructor to create the receiver.
		public GcmBroadcastReceiver( )
		{
		}

		// Azure++ The sender IDs are your project IDs from teh Google API Console
		protected static string[] SENDER_IDS = new[] { "YOUR_GCM_SENDER_ID" };
	}
}
