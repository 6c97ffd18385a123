/*
 * Shows one message received as JSON in the "Mensaje" intent extra and marks it read the first
 * time it is opened.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using ZENVEFEN.Capataz.Modelo.Mob;
using ZENVEFEN.Capataz.Negocio.Mob;

namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
	[Activity (Label = "@string/detalle_mensaje")]
	public class DetalleMensajeActivity : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.DetalleMensaje);

			var body = FindViewById<TextView> (Resource.Id.editTextMensaje);
			var evento = FindViewById<TextView> (Resource.Id.txtEvento);
			var entidad = FindViewById<TextView> (Resource.Id.txtEnviadoPor);
			var fecha = FindViewById<TextView> (Resource.Id.txtFecha);

			var msgStr = Intent.GetStringExtra("Mensaje");
			// The activity works on a deserialized copy, so setting Leido changes nothing stored
			// until GestorDeMensajes.Actualizar saves it.
			var msg = msgStr.JsonToObjPoco<Mensaje>();
			body.Text = msg.CuerpoMensaje;
			evento.Text = msg.Titulo;
			entidad.Text = msg.EnviadoPor;
			fecha.Text = String.Format("{0:g} {1}", msg.Fecha, Comunes.GenStringAntiguedad(msg.Fecha));

			// Already-read messages are not written back again.
			if (!msg.Leido) {
				msg.Leido = true;
				GestorDeMensajes.Actualizar (msg);
			}
		}
	}
}
