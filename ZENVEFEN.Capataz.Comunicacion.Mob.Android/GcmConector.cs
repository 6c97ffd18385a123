/*
 * Static helpers that call Gcm.Client with the application context saved when the type loads. They
 * register or unregister the device with a sender id, read the stored registration id, check the
 * device and manifest, and report whether the device is registered. The results of register and
 * unregister are not returned here; they come back later as intents to the GCM receiver.
 */
using Android.App;
using Android.Content;

namespace ZENVEFEN.Capataz.Comunicacion.Mob.Android
{
	public static class GcmConector
	{
		/// <summary>
		/// Application.Context is used so these helpers keep no reference to an Activity.
		/// </summary>
		static readonly Context _contexto = Application.Context;

		#region [ GCM-Xamarin ] Registrar Dispositivo MOVIL en GCM Google CLoud Message
		private static string GenTagLog()
		{
			return "### " + new System.Diagnostics.StackFrame(1).GetMethod().DeclaringType.Name;
		}

		public static void RegistrarDispositivo()
		{
			global::Android.Util.Log.Debug( GenTagLog() , "######## Registrando Dispositivo en GCM" );
			// The id sent here is the same literal as SENDER_IDS in GcmBroadcastReceiver, so a
			// change to one must be made in both.
			Gcm.Client.GcmClient.Register( _contexto , new[] { "YOUR_GCM_SENDER_ID" } );
		}

		public static void DesregistrarDispositivo()
		{
			global::Android.Util.Log.Debug( GenTagLog() , "######## Desregistrando Dispositivo en GCM" );
			Gcm.Client.GcmClient.UnRegister( _contexto );
		}

		public static string ObtenerIdRegistracionDispositivo()
		{
			string registrationId = Gcm.Client.GcmClient.GetRegistrationId( _contexto );
			// ######## debug ######## 
			global::Android.Util.Log.Debug( GenTagLog() , string.Format( "######## ObtenerIdRegistracionDispositivo => {0}" , registrationId ) );
			// ######## debug ######## 
			return registrationId;
		}

		/// <summary>
		/// CheckDevice runs before CheckManifest, and callers choose whether to call this before
		/// RegistrarDispositivo.
		/// </summary>
		public static void ChequeaDispositivo()
		{
			Gcm.Client.GcmClient.CheckDevice( _contexto );
			Gcm.Client.GcmClient.CheckManifest( _contexto );
		}

		public static bool EstaRegistrado()
		{
			return Gcm.Client.GcmClient.IsRegistered( _contexto );
		}
		#endregion
	}
}
