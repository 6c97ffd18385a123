/*
 * Receives Google Cloud Messaging (GCM) registration and push events as an Android service. A new
 * registration handle is passed to any subscribers of the static AlRegistrarDispositivo event. For
 * each incoming push, the intent extras are turned into an unread Mensaje, which is saved through
 * CrudClass. If saving succeeds, subscribers of AlRecibirNotificacion get the message; with no
 * subscribers, a system notification is shown instead.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Graphics;
using Gcm.Client;
using System.Diagnostics;

using ZENVEFEN.Capataz.Modelo.Mob;
using ZENVEFEN.Capataz.Datos.Mob;
using System.Globalization;

namespace ZENVEFEN.Capataz.Comunicacion.Mob.Android
{
	[Service] // Must use the service tag
    public class GcmService : GcmServiceBase
    {
        /// <summary>
        /// Static, so subscribers attached from the app receive the handle; if nobody is subscribed
        /// when registration completes, the handle is only logged.
        /// </summary>
        public static event EventHandler<string> AlRegistrarDispositivo;
        /// <summary>
        /// Having any subscriber is treated as the app being open; when it is null, OnMessage falls
        /// back to a system notification.
        /// </summary>
        public static event EventHandler<Mensaje> AlRecibirNotificacion;

        private static string GenTagLog()
        {
            // StackFrame(1) is the caller's frame, so the tag is "### " plus the caller's
            // declaring type name, e.g. "### GcmService".
            return "### " + new StackFrame(1).GetMethod().DeclaringType.Name;
        }

        public GcmService()
            : base("GCM_SENDER_ID_PLACEHOLDER")
        { 
        }

        protected override void OnRegistered(Context context, string pnsHandle)
        {
            Log.Verbose(GenTagLog(), "######## Registro GCM=" + pnsHandle);

            // Without this check, raising an event with no subscribers would throw
            // NullReferenceException.
            if (AlRegistrarDispositivo!=null)
                AlRegistrarDispositivo(this, pnsHandle);
        }

        protected override void OnUnRegistered(Context context, string pnsHandle)
        {
            Log.Verbose(GenTagLog(), "######## Desregistración exitosa=" + pnsHandle);
        }
		
        protected override void OnMessage(Context context, Intent intent)
        {
			Log.Debug (GenTagLog (), "Mensaje recibido!");

			if (intent != null && intent.Extras != null)
			{
				Mensaje msj = GenMensaje (intent);

				//Guardar el mensaje
				if (msj != null && Guardar (msj))
				{
					//Si está abierta la App
					if (AlRecibirNotificacion != null)
					{
						//Notificamos a la App con el evento
						AlRecibirNotificacion (this, msj);
					}
					else
					{
						//Si la App está cerrada generamos una notificación
						ZENVEFEN.Capataz.Modelo.Mob.Notificador.CreateNotification ("CAPATAZ Mobile", msj.Titulo);
					}
				}
			}
        }


        /// <summary>
        ///  GENERA el MENSAJE a partir del intent.Extras que viene de Azure o de la Notificación de la Estación.
        /// </summary>
        /// <param name="intent"></param>
        /// <returns></returns>
        static Mensaje GenMensaje(Intent intent)
        {
            Mensaje msj = null;
            try
			{
				// If a key is missing, Get returns null and ToString throws, so the message
				// becomes null and OnMessage skips saving and notifying.
				string tema = intent.Extras.Get ("tema").ToString ();
				string cuerpo = intent.Extras.Get ("msg").ToString ();
				string enviadoPor = intent.Extras.Get ("desde").ToString ();
				string fechaHoraRecepcion = intent.Extras.Get ("fyh").ToString ();

				// Each received message starts with IdItem 0 and Leido false. A Fecha that fails
				// invariant-culture parsing also ends in the catch below.
				msj = new Mensaje
				{
					IdItem = 0,
					Titulo = tema,
					CuerpoMensaje = cuerpo,
					EnviadoPor = enviadoPor,
					Fecha = DateTime.Parse (fechaHoraRecepcion, CultureInfo.InvariantCulture),
					Leido = false
				};

				Log.Info (GenTagLog (), "######## Cuerpo=" + cuerpo);
            }
            catch (Exception ex)
            {
                // This log text names only "msg", but a failure on any key or on the date parse
                // reaches here.
                Log.Info(GenTagLog(), "Recibió un Mensaje pero parece no haber nada en intent.Extras.Get(\"msg\")!!!");
                Log.Debug("GcmService.OnMessage", ex.Message + " " + ex.StackTrace);
            }

            return msj;
        }

        protected override bool OnRecoverableError(Context context, string errorId)
        {
            Log.Warn(GenTagLog(), "######## Recoverable Error=" + errorId);
            // The base result is returned unchanged, so the base class decides the
            // recoverable-error outcome.
            return base.OnRecoverableError(context, errorId);
        }
        protected override void OnError(Context context, string errorId)
        {
            Log.Error(GenTagLog(), "######## GCM Error=" + errorId);
        }


        static bool Guardar(Mensaje data)
        {
            // The bool from InsertUpdate is what OnMessage uses to decide whether to notify at
            // all.
            var guardado = CrudClass<Mensaje>.InsertUpdate(data);

            if (guardado)
                Log.Debug(GenTagLog(), String.Format("Mensaje guardado. Título={0}.",data.Titulo));
            else
                Log.Debug(GenTagLog(), String.Format("El Mensaje no se Guardó!!! Título={0}.", data.Titulo));
            
            return guardado;
        }
    }
}
