/*
 * Lists all stored messages, opens one in DetalleMensajeActivity on tap, and asks before deleting
 * on a long press. The list is rebuilt on every resume, which picks up read marks saved by the
 * detail screen. While the activity is in the foreground, it is also rebuilt on each GcmService
 * notification, and every rebuild calls Notificador.ResetNuevasNotificaciones.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using ZENVEFEN.Capataz.Modelo.Mob;
using ZENVEFEN.Capataz.Negocio.Mob;
using ZENVEFEN.Capataz.Comunicacion.Mob.Android;
using System;

namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
	[Activity (Label = "@string/lista_notificaciones")]
	public class NotificacionesActivity : Activity
	{
		private ListView _lwMensajes;
		/// <summary>
		/// The same list instance is given to the adapter, so click positions index into exactly
		/// what is displayed.
		/// </summary>
		private IList<Mensaje> _listaDeMensajes = new List<Mensaje> ();

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.Notificaciones);

			_lwMensajes = FindViewById<ListView> (Resource.Id.lwMensajes);

			_lwMensajes.ItemClick += OnListItemClick;
			_lwMensajes.ItemLongClick += OnItemLongClick;
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			ActualizaLista ();

			GcmService.AlRecibirNotificacion += GcmService_AlRecibirNotificacion;
		}

		void GcmService_AlRecibirNotificacion (object sender, Mensaje e)
		{
			// The notification event can arrive off the UI thread, and the ListView and title may
			// only be touched on it.
			RunOnUiThread (() => ActualizaLista ());
		}

		void ActualizaLista ()
		{
			Notificador.ResetNuevasNotificaciones ();

			// ToList takes a fresh snapshot, and a new adapter is set because the old one still
			// refers to the previous list.
			_listaDeMensajes = GestorDeMensajes.ObtenerTodo ().ToList ();
			_lwMensajes.Adapter = new AdapterItemMensaje (this, _listaDeMensajes);
			// For example, 2 unread of 5 gives "Lista de Notificaciones (2/5)".
			Window.SetTitle (String.Format ("Lista de Notificaciones ({0}/{1})", GestorDeMensajes.ObtenerCantNoLeidos (), GestorDeMensajes.ObtenerCantTotal ()));
		}

		protected override void OnPause ()
		{
			base.OnPause ();

			GcmService.AlRecibirNotificacion -= GcmService_AlRecibirNotificacion;
		}

		void OnItemLongClick (object sender, AdapterView.ItemLongClickEventArgs e)
		{
			var msg = _listaDeMensajes [e.Position];
			ConfirmaEliminacion ("Desea Eliminar el Mensaje?", this, msg);
		}

		void OnListItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{			
			var detIntent = new Intent (this, typeof(DetalleMensajeActivity));
			var msg = _listaDeMensajes [e.Position];
			// The message travels as JSON, so the detail screen gets a copy and saves changes
			// itself.
			detIntent.PutExtra ("Mensaje", msg.ToJson ());
			this.StartActivity (detIntent);
		}

		void ConfirmaEliminacion (string txtConfirma, Context context, Mensaje msg)
		{
			using (var dialogBuilder = new AlertDialog.Builder (context)) {
				dialogBuilder.SetMessage (txtConfirma);
				// "Si" deletes the message from the store and rebuilds the list so positions match
				// again, while "No" only closes the dialog.
				dialogBuilder.SetPositiveButton ("Si", (sender, e) => {
					GestorDeMensajes.Eliminar (msg);
					ActualizaLista ();
				});
				dialogBuilder.SetNegativeButton ("No", (EventHandler<DialogClickEventArgs>)null);
				dialogBuilder.SetInverseBackgroundForced (true);
				dialogBuilder.SetCancelable (true);
				dialogBuilder.Create ().Show ();
			}
		}
	}
}
