namespace ZENVEFEN.Capataz.Presentacion.Mob.Android
{
	using System.Linq;

	using global::Android.App;
	using global::Android.Content;
	using global::Android.Runtime;
	using global::Android.Util;
	using global::Android.Views;
	using global::Android.Widget;
	using global::Android.OS;
	using global::Android.Graphics;

	using ZENVEFEN.Capataz.Modelo;
	using ZENVEFEN.Capataz.Modelo.Mob;
	using ZENVEFEN.Capataz.Negocio.Mob;
	using ZENVEFEN.Capataz.Comunicacion.Mob.Android;

	[Activity(Label = "@string/configuraciones")]
	public class ConfiguracionesActivity : Activity
	{
		const string _leyendoDatos = "Obteniendo...";
		const string _txtDetalleNoRegistrado =
			"Para usar esta aplicación debes registrar este Dispositivo con " +
			"los datos de: Nombre de Usuario y Número de Llave de CAPATAZ " +
			"luego Verificar esta registración en tu CAPATAZ. Presiona el " +
			"botón Registrar para realizar la acción.";
		const string _txtDetalleRegistradoDesconocido =
			"Dispositivo Registrado con Estado de la Registración DESCONOCIDA. " +
			"Puede que la aplicación esté sin conexión a Internet, reintenta más tarde. " +
			"De lo contrario prueba volver a Registrar";
		const string _txtDetalleRegistradoNoVerificado =
			"Dispositivo Registrado con Estado de Registración PENDIENTE de Verificar. " +
			"Ahora debes realizar la verificación del dispositivo desde tu instalación de CAPATAZ.";
		const string _txtDetalleRegistradoVerificado =
			"Dispositivo Registrado con Registración VERIFICADA. Ya puedes usar esta " +
			"aplicación!";

		RadioGroup radioGroup;

		TextView txtViewUsuario, txtViewLlave, txtViewRegistrado;
		Button botonRegistrar, botonDesregistrar;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Create your application here
			SetContentView(Resource.Layout.configuraciones);

			txtViewUsuario = FindViewById<TextView>(Resource.Id.txtViewUsuario);
			txtViewLlave = FindViewById<TextView>(Resource.Id.txtViewLlave);
			txtViewRegistrado = FindViewById<TextView>(Resource.Id.labelRegistrado);
			botonRegistrar = FindViewById<Button>(Resource.Id.botonRegistrar);
			botonDesregistrar = FindViewById<Button>(Resource.Id.botonDesregistrar);

			botonRegistrar.Click += this.OnbotonRegistrarClick;
			botonDesregistrar.Click += this.OnbotonDesregistrarClick;

			// These are static events; the matching removals in OnDestroy keep them from holding
			// this activity after it is gone.
			GestorDeLlavesUsu.CuandoLlaveUsuarioActualizado += this.GestorDeLlavesUsu_CuandoLlaveUsuarioActualizado;
			AzureHub.CuandoRegistradoLlaveUsuario += this.AzureHub_CuandoRegDesregLlaveUsuario;
			AzureHub.CuandoDesregistradoLlaveUsuario += this.AzureHub_CuandoRegDesregLlaveUsuario;
		}

		protected override void OnResume()
		{
			// Runs on every resume, so the screen is refreshed each time it comes back to the
			// front.
			ActualizaDatosLlaveUsuario();
			ActualizaDatosConfiguracion();

			base.OnResume();
		}

		protected override void OnDestroy()
		{
			GestorDeLlavesUsu.CuandoLlaveUsuarioActualizado -= this.GestorDeLlavesUsu_CuandoLlaveUsuarioActualizado;
			AzureHub.CuandoRegistradoLlaveUsuario -= this.AzureHub_CuandoRegDesregLlaveUsuario;
			AzureHub.CuandoDesregistradoLlaveUsuario -= this.AzureHub_CuandoRegDesregLlaveUsuario;

			base.OnDestroy();
		}

		/**
		 * actualizo en Pantalla los datos de Usuario y Llave del Usuario Logueado
		 */
		private void ActualizaDatosLlaveUsuario()
		{
			// Iniciando...
			txtViewUsuario.Text = _leyendoDatos;
			txtViewLlave.Text = _leyendoDatos;
			// Never null: with no stored key this is an empty LlaveUsuario.
			LlaveUsuario miLlaveUsu = MenuActivity.GetMejorLlaveUsuario();
			ActualizaDatosLlaveUsuario(miLlaveUsu);
		}

		/**
		 * Actualizo en Pantalla los datos de Usuario y Llave del [miLlaveUsu]
		 */
		private void ActualizaDatosLlaveUsuario(LlaveUsuario miLlaveUsu)
		{
			// Ya tengo los datos en "miLlaveUsu"
			txtViewUsuario.Text = miLlaveUsu.Usuario;
			txtViewLlave.Text = miLlaveUsu.Llave;

			// Aqui ACTUALIZO las opciones que dependen de la LlaveUsu
			ActualizaDatosRegistracion(miLlaveUsu);
		}

		// Pido a Azure el estado de LlaveUsu  y actualizo la UI con la info
		async private void ActualizaDatosRegistracion(LlaveUsuario miLlaveUsu)
		{
			// Iniciando Registracion
			this.txtViewRegistrado.Text = _leyendoDatos;

			// This method is async void: callers carry on before AzureHub answers, and the texts
			// read "Obteniendo..." until then.
			TextView txtViewDetalle = FindViewById<TextView>(Resource.Id.txtViewDetalle);
			txtViewDetalle.Text = _leyendoDatos;

			// RECONSULTA!
			await GestorDeLlavesUsu.SetEstadoFromAzure(miLlaveUsu);

			// Si está registrado, veo si está validado o no
			if (miLlaveUsu.AzureReg)
			{
				this.txtViewRegistrado.Text = "Registrado. Estado="
					+ System.Enum.GetName(typeof(EstadosCuentasMobile), miLlaveUsu.Estado).ToUpper();

				// Muestro info según corresponda
				switch (miLlaveUsu.Estado)
				{
					// Reached when the key was registered before but AzureHub now answers
					// Desconocida, because SetEstadoFromAzure never resets AzureReg.
					case EstadosCuentasMobile.Desconocida:
						txtViewDetalle.Text = _txtDetalleRegistradoDesconocido;
						break;
					case EstadosCuentasMobile.Pendiente:
						txtViewDetalle.Text = _txtDetalleRegistradoNoVerificado;
						break;
					case EstadosCuentasMobile.Verificada:
						txtViewDetalle.Text = _txtDetalleRegistradoVerificado;
						break;
				}
			}
			else
			{
				// Si no está registrado => Muestro el detalle correspondiente
				this.txtViewRegistrado.Text = "No Registrado.";
				txtViewDetalle.Text = _txtDetalleNoRegistrado;
			}
		}

		private void OnbotonRegistrarClick(object sender, System.EventArgs e)
		{
			// Pedir en Controller los datos para Registrar el dispositivo
			var miController = new RegistracionController(this);

			// Obtengo el datos de mi LlaveUsu (más completa) para inicializar el formulario!
			var miLlaveUsu = MenuActivity.GetMejorLlaveUsuario();
			// With no stored key the form starts with the SUPERVISOR user name.
			string miUsu = miLlaveUsu.Usuario;

			if (string.IsNullOrWhiteSpace(miUsu))
				miUsu = "SUPERVISOR";

			miController.SolicitaDatosDeRegistracion(miLlaveUsu.Llave, miUsu);
		}

		private void OnbotonDesregistrarClick(object sender, System.EventArgs e)
		{
			// Elimino llaves locales
			var todos = GestorDeLlavesUsu.ObtenerTodo().ToList();
			// Each Eliminar also removes the AzureHub registration and raises
			// CuandoLlaveUsuarioActualizado, so the screen refreshes once per deleted key.
			todos.ForEach((lu) => {
				GestorDeLlavesUsu.Eliminar(lu);
				Log.Debug("## CONFIGURACION ##", string.Format("Llave={0} Usuario={1}: Eliminado!", lu.Llave, lu.Usuario));
			});

			// Elimino la registracion del dispositivo
			GcmConector.DesregistrarDispositivo();

			// Actualizo las cosas de la Pantalla
			ActualizaDatosLlaveUsuario();
		}

		// Este evento es import: SI la Llave seleccionada es CAMBIADA vuelvo a pedir la Reg a Azure...
		private void GestorDeLlavesUsu_CuandoLlaveUsuarioActualizado(object sender, LlaveUsuario e)
		{
			// The event can be raised off the UI thread; views are only touched inside
			// RunOnUiThread.
			this.RunOnUiThread(() => { ActualizaDatosLlaveUsuario(e); });
		}

		// Al registrar o desregistrar una Llave vuelvo a consultar su estado
		private void AzureHub_CuandoRegDesregLlaveUsuario(object sender, LlaveUsuario e)
		{
			// Pido Status de reg a Azure y actualizo pantalla con info!
			this.RunOnUiThread(() => { ActualizaDatosRegistracion(e); });
		}

		//Trae los datos de Configuracion y se los asigna al control radioButton
		private void ActualizaDatosConfiguracion()
		{
			// The CheckedChange handler below captures this instance, so every later choice
			// updates the same Id.
			Configuracion oCfg = new Configuracion();
			TextView cantNotificaciones = FindViewById<TextView>(Resource.Id.txtViewCantNotificaciones);

			radioGroup = FindViewById<RadioGroup>(Resource.Id.myRadioGroup);
			var configuraciones = GestorDeConfiguraciones.ObtenerTodo();
			if (configuraciones.Any())
			{
				oCfg.Id = configuraciones.First().Id;
				oCfg.CantidadNotificaciones = configuraciones.First().CantidadNotificaciones;

				int cantRadios = radioGroup.ChildCount;
				for (int i = 0; i < cantRadios; i++)
				{
					var id = radioGroup.GetChildAt(i).Id;

					// Every radio button text must be an integer; Convert.ToInt32 throws
					// FormatException otherwise.
					if (System.Convert.ToInt32(FindViewById<RadioButton>(id).Text) == oCfg.CantidadNotificaciones)
					{
						radioGroup.Check(id);
					}
				}

			}
			else
			{
				// First run: store the same default of 50 that GestorDeMensajes falls back to.
				oCfg.CantidadNotificaciones = 50;
				GestorDeConfiguraciones.Guardar(oCfg);
			}

			cantNotificaciones.Text = string.Format("Notificaciones {0}", oCfg.CantidadNotificaciones);

			// Attached after the initial Check so restoring the saved choice doesn't write it
			// back.
			radioGroup.CheckedChange += (s, e) =>
			{
				var rb = FindViewById<RadioButton>(radioGroup.CheckedRadioButtonId);
				cantNotificaciones.Text = string.Format("Notificaciones {0}", rb.Text);
				// Persisted at once; the next message read trims the store to this count.
				oCfg.CantidadNotificaciones = System.Convert.ToInt32(rb.Text);
				GestorDeConfiguraciones.Actualizar(oCfg);
			};
		}

	}
}
