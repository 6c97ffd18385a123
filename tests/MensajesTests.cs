using System.Linq;
using Xunit;

namespace ZENVEFEN.Capataz.Tests
{
	public class MensajesTests
	{
		/// <summary>
		/// The fyh hour sets the message's date, and the list is ordered by it; Push(1, 9) sends
		/// "09:00".
		/// </summary>
		static string Push(int n, int hora) => $"push tema=Alarma {n}|msg=Cuerpo {n}|desde=Estacion {n}|fyh=2026-12-10 {hora:00}:00";

		[Fact]
		public void Recibir_ConLaAppAbierta_GuardaYActualizaElMenu()
		{
			// The third push has no fyh, so it is not stored and [3] still shows 2/2.
			var pantallas = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(), Push(1, 10), Push(2, 11),
				"push tema=Sin fecha|msg=Cuerpo|desde=Estacion");

			Assert.Contains("bttnNotificaciones: [Notificaciones (2/2)]", pantallas[2]);
			Assert.Contains("bttnNotificaciones: [Notificaciones (2/2)]", pantallas[3]);
			Assert.DoesNotContain("status bar", pantallas[3]);

			// Messages are stored even without any configuration.
			var sinConfiguracion = Dispositivo.Ejecutar(Dispositivo.NuevoHome(), Push(1, 10));
			Assert.Contains("bttnNotificaciones: [Notificaciones (1/1)]", sinConfiguracion[1]);
		}

		[Fact]
		public void Recibir_EnSegundoPlano_NotificaYLaNotificacionAbreLaLista()
		{
			// "home" sends the app to the background; the count in the status bar text starts
			// again after "notification" opens the list, so Alarma 3 shows 1.
			var pantallas = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(), "home", Push(1, 10), Push(2, 11),
				"notification", "home", Push(3, 12));

			Assert.Contains("CAPATAZ Mobile | Alarma 1 | 1 Nuevo/s mensaje/s (1)", pantallas[2]);
			Assert.Contains("CAPATAZ Mobile | Alarma 2 | 2 Nuevo/s mensaje/s (2)", pantallas[3]);
			Assert.Contains("=== Lista de Notificaciones (2/2) ===", pantallas[4]);
			Assert.DoesNotContain("status bar", pantallas[4]);
			Assert.Contains("CAPATAZ Mobile | Alarma 3 | 1 Nuevo/s mensaje/s (1)", pantallas[6]);
		}

		[Fact]
		public void Lista_MuestraLoMasNuevoPrimeroSinLeer()
		{
			// The hours 11, 9 and 10 order the list as Alarma 1, 3, 2, not in arrival order.
			var lista = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(), Push(1, 11), Push(2, 9), Push(3, 10),
				"click bttnNotificaciones")[4];

			Assert.Contains("=== Lista de Notificaciones (3/3) ===", lista);
			Assert.Contains("[0] imageEstado: <mensaje> | txtEvento: Alarma 1 {Bold}", lista);
			Assert.Contains("[1] imageEstado: <mensaje> | txtEvento: Alarma 3 {Bold}", lista);
			Assert.Contains("[2] imageEstado: <mensaje> | txtEvento: Alarma 2 {Bold}", lista);
			Assert.Contains("txtEntidad: Desde: Estacion 1", lista);
		}

		[Fact]
		public void Detalle_MuestraElMensajeYLoMarcaLeido()
		{
			// Alarma 2 (11:00) sits at [0], so item 1 opens Alarma 1; after back the list shows 1
			// unread of 2.
			var pantallas = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(), Push(1, 10), Push(2, 11),
				"click bttnNotificaciones", "item lwMensajes 1", "back");

			Assert.Contains("=== Detalle del Mensaje ===", pantallas[4]);
			Assert.Contains("txtEvento: Alarma 1", pantallas[4]);
			Assert.Contains("txtEnviadoPor: Estacion 1", pantallas[4]);
			Assert.Contains("editTextMensaje: \"Cuerpo 1\"", pantallas[4]);
			Assert.Contains("=== Lista de Notificaciones (1/2) ===", pantallas[5]);
			Assert.Contains("[1] imageEstado: <leido> | txtEvento: Alarma 1 {Italic}", pantallas[5]);
		}

		[Fact]
		public void Eliminar_PideConfirmacion()
		{
			// Item 0 is Alarma 2, the newest; "No" keeps both and "Si" removes only it.
			var pantallas = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(), Push(1, 10), Push(2, 11),
				"click bttnNotificaciones", "longitem lwMensajes 0", "dialog No", "longitem lwMensajes 0", "dialog Si");

			Assert.Contains("Desea Eliminar el Mensaje?", pantallas[4]);
			Assert.Contains("=== Lista de Notificaciones (2/2) ===", pantallas[5]);
			Assert.Contains("=== Lista de Notificaciones (1/1) ===", pantallas[7]);
			Assert.Contains("[0] imageEstado: <mensaje> | txtEvento: Alarma 1", pantallas[7]);
		}

		[Fact]
		public void Guarda_SoloLosMasNuevosSegunLaConfiguracion()
		{
			// radio_01 limits storage to 10, so of hours 01 to 11 Alarma 1 is dropped; "Alarma 1
			// {Bold}" does not match "Alarma 10 {Bold}".
			var comandos = new[] { "click bttnConfig", "click radio_01", "back" }
				.Concat(Enumerable.Range(1, 11).Select(n => Push(n, n))).Append("click bttnNotificaciones");
			var lista = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(), comandos.ToArray()).Last();

			Assert.Contains("=== Lista de Notificaciones (10/10) ===", lista);
			Assert.Contains("txtEvento: Alarma 2 {Bold}", lista);
			Assert.DoesNotContain("txtEvento: Alarma 1 {Bold}", lista);
		}
	}
}
