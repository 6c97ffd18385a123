/*
 * Starting menu of the app. The notifications and stock buttons open their screens only when a
 * verified registration exists, and otherwise open configuration. The notifications button label
 * shows unread and total counts. It is refreshed on every resume and, while the activity is in the
 * foreground, on every GcmService notification event. An intent started with the boolean extra
 * "Notificacion" set to true goes straight to the notifications path.
 */
using System;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Util;
using Android.Content;
using Android.Runtime;
using ZENVEFEN.Capataz.Modelo;
using ZENVEFEN.Capataz.Modelo.Mob;
using ZENVEFEN.Capataz.Negocio.Mob;
using ZENVEFEN.Capataz.Comunicacion.Mob.Android;

namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
	[Activity (Label = "@string/app_name", MainLauncher = true)]
	public class MenuActivity : Activity
	{
		private Button botonNotificaciones;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Set our view from the "Menu" layout resource
			SetContentView (Resource.Layout.Menu);

			botonNotificaciones = FindViewById<Button> (Resource.Id.bttnNotificaciones);
			var botonStkArt = FindViewById<Button> (Resource.Id.bttnStkArt);
			var botonConfig = FindViewById<Button> (Resource.Id.bttnConfig);

			botonNotificaciones.Click += OnBotonNotificacionesClick;
			botonStkArt.Click += OnBotonStkArtClick;
			botonConfig.Click += OnBotonConfiguracionClick;

			// Controlamos si la actividad se inició por una notificación...
			var abrirNotificaciones = Intent.GetBooleanExtra ("Notificacion", false);
			// Passing nulls works because the handler uses neither sender nor event args.
			if (abrirNotificaciones)
				OnBotonNotificacionesClick (null, null);
		}

		protected override void OnResume ()
		{
			base.OnResume ();

			ActualizaTextoBotonNotificaciones ();

			// This is paired with the removal in OnPause, so the handler runs only while the
			// activity is visible and is never added twice.
			GcmService.AlRecibirNotificacion += GcmService_AlRecibirNotificacion;
		}

		void GcmService_AlRecibirNotificacion (object sender, Mensaje e)
		{
			// The event can be raised off the UI thread, so the button text is changed through
			// RunOnUiThread.
			RunOnUiThread (() => ActualizaTextoBotonNotificaciones ());
		}

		void ActualizaTextoBotonNotificaciones ()
		{
			// For example, 3 unread of 10 stored messages gives "Notificaciones (3/10)".
			botonNotificaciones.Text = String.Format ("Notificaciones ({0}/{1})", GestorDeMensajes.ObtenerCantNoLeidos (), GestorDeMensajes.ObtenerCantTotal ());
		}

		protected override void OnPause ()
		{
			base.OnPause ();

			GcmService.AlRecibirNotificacion -= GcmService_AlRecibirNotificacion;
		}

		void OnBotonNotificacionesClick (object sender, EventArgs e)
		{
			Intent intent;
			if (HayRegistracion ())
				intent = new Intent (this, typeof(NotificacionesActivity));
			else {
				intent = new Intent (this, typeof(ConfiguracionesActivity));
			}
			this.StartActivity (intent);
		}

		void OnBotonStkArtClick (object sender, EventArgs e)
		{
			Intent intent;
			if (HayRegistracion ())
				intent = new Intent (this, typeof(StockArticuloActivity));
			else {
				intent = new Intent (this, typeof(ConfiguracionesActivity));
			}
			this.StartActivity (intent);
		}

		void OnBotonConfiguracionClick (object sender, EventArgs e)
		{
			var intent = new Intent (this, typeof(ConfiguracionesActivity));
			this.StartActivity (intent);
		}

		/// <summary>
		/// Returns the first key with AzureReg set, or else the first key of any kind. With no
		/// keys, it logs a debug line and returns a new LlaveUsuario, so callers never get null.
		/// </summary>
		public static LlaveUsuario GetMejorLlaveUsuario ()
		{
			var llavesUsu = GestorDeLlavesUsu.ObtenerTodo ();
			var mejorLlaveUsu = llavesUsu.FirstOrDefault (lu => lu.AzureReg);
			if (mejorLlaveUsu == null)
				mejorLlaveUsu = llavesUsu.FirstOrDefault ();
			if (mejorLlaveUsu == null) {
				global::Android.Util.Log.Debug ("## GetMejorLlaveUsuario() ##", "@@@@@@@@@@ Sin elementos en la lista!!! @@@@@@@@@@");
				mejorLlaveUsu = new LlaveUsuario ();
			}
			return mejorLlaveUsu;
		}

		static bool HayRegistracion ()
		{
			var llaveUsu = GetMejorLlaveUsuario ();
			// Both conditions must hold: a key with AzureReg but a non-Verificada state still
			// sends the user to configuration.
			return llaveUsu.AzureReg && llaveUsu.Estado == EstadosCuentasMobile.Verificada;
		}
	}
}
