/*
 * Drives the configuration screen of the app in a separate Device process for each run with
 * Dispositivo.Ejecutar. Index i of the returned screens is the screen after command i, and index 0
 * is the start screen. State carries between runs only through the HOME folder, where the app
 * keeps its data and the imitated hub keeps its JSON. Some tests edit that hub file between runs
 * to play the server side.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZENVEFEN.Capataz.Tests
{
	public class ConfiguracionTests
	{
		[Fact]
		public void Registrar_ValidaLosDatosYDejaLaLlavePendienteEnElHub()
		{
			var home = Dispositivo.NuevoHome();
			// Commands 3–5 try an empty user name ("type" without text clears the field), 6–9 try
			// a malformed key, and 10–13 register correctly, so the checked indices follow this
			// order.
			var pantallas = Dispositivo.Ejecutar(home, "click bttnConfig",
				"click botonRegistrar", "type txtNombreUsuario", "dialog Registrar", "dialog Ok",
				"click botonRegistrar", "type txtNroLlave 12A-345", "dialog Registrar", "dialog Ok",
				"click botonRegistrar", "type txtNombreUsuario supervisor", "type txtNroLlave 123A45678", "dialog Registrar");

			Assert.Contains("labelRegistrado: No Registrado.", pantallas[1]);
			Assert.Contains("txtNroLlave: \"999X-99999\"", pantallas[2]);
			Assert.Contains("Nombre de usuario no puede ser vacío!", pantallas[4]);
			Assert.Contains("Formato incorrecto del Número de Llave", pantallas[8]);
			Assert.Contains("labelRegistrado: Registrado. Estado=PENDIENTE", pantallas[13]);
			// The typed key 123A45678 is shown as 123A-45678. The hub stores it with the user name
			// in upper case and the pending tag.
			Assert.Contains("txtViewLlave: 123A-45678", pantallas[13]);
			var hub = File.ReadAllText(Dispositivo.Hub(home));
			Assert.Contains("\"123A-45678\"", hub);
			Assert.Contains("\"SUPERVISOR\"", hub);
			Assert.Contains("\"_#PEND#_\"", hub);
		}

		[Fact]
		public void Registrar_ConElHubCaido_ReintentaSinBloquearLaPantalla()
		{
			var home = Dispositivo.NuevoHome();
			Directory.CreateDirectory(Path.GetDirectoryName(Dispositivo.Hub(home)));
			// Text that is not JSON makes the stub hub's deserializer throw on every read, which
			// stands for a hub that is down.
			File.WriteAllText(Dispositivo.Hub(home), "caido");
			var reloj = Stopwatch.StartNew();
			var pantallas = Dispositivo.Ejecutar(home, "click bttnConfig", "click botonRegistrar",
				"type txtNombreUsuario ana", "type txtNroLlave 456B12345", "dialog Registrar");

			Assert.Contains("labelRegistrado: No Registrado.", pantallas[5]);
			// The whole process run, start to exit, must finish within 15 s even though
			// registration fails.
			Assert.True(reloj.Elapsed < TimeSpan.FromSeconds(15), "la pantalla quedó bloqueada " + reloj.Elapsed);
		}

		[Fact]
		public void Registrar_TrasCerrarLaPantallaVariasVeces_SoloLaAbiertaConsultaElHub()
		{
			string[] registrar = { "click botonRegistrar", "type txtNombreUsuario ana", "type txtNroLlave 456B12345", "dialog Registrar" };
			// Both runs end with the same registration, so they differ only in the two extra
			// openings of the screen.
			Dispositivo.Ejecutar(Dispositivo.NuevoHome(), out var unaVez, registrar.Prepend("click bttnConfig").ToArray());
			Dispositivo.Ejecutar(Dispositivo.NuevoHome(), out var tresVeces,
				new[] { "click bttnConfig", "back", "click bttnConfig", "back", "click bttnConfig" }.Concat(registrar).ToArray());

			// las dos pantallas cerradas consultaron el hub solo al abrirse
			Assert.Equal(Consultas(unaVez) + 2, Consultas(tresVeces));
		}

		/// <summary>
		/// Counts the app's log lines that report fetching registrations from the hub.
		/// </summary>
		static int Consultas(string log) => Regex.Matches(log, "Obteniendo Registros").Count;

		[Fact]
		public void Verificar_EnElHub_HabilitaNotificacionesYStockEnUnNuevoInicio()
		{
			var home = Dispositivo.NuevoHome();
			var pendiente = Dispositivo.Ejecutar(home, "click bttnConfig", "click botonRegistrar",
				"type txtNombreUsuario supervisor", "type txtNroLlave 123A45678", "dialog Registrar", "back", "click bttnStkArt");
			// While the key is still pending, the stock button (command 7) leaves the user on the
			// configuration screen.
			Assert.Contains("=== Configuraciones ===", pendiente[7]);

			// Changing the pending tag to the verified tag in the hub file imitates CAPATAZ
			// verifying the registration.
			File.WriteAllText(Dispositivo.Hub(home), File.ReadAllText(Dispositivo.Hub(home)).Replace("_#PEND#_", "_@OK@_"));
			var pantallas = Dispositivo.Ejecutar(home, "click bttnConfig", "back", "click bttnNotificaciones", "back", "click bttnStkArt");

			Assert.Contains("labelRegistrado: Registrado. Estado=VERIFICADA", pantallas[1]);
			Assert.Contains("=== Lista de Notificaciones (0/0) ===", pantallas[3]);
			Assert.Contains("=== Stock de Artículos ===", pantallas[5]);
		}

		[Fact]
		public void Desregistrar_EliminaLaLlaveAquiYEnElHub()
		{
			var home = Dispositivo.HomeVerificado();
			// After unregistering, the notifications button (command 4) leads back to the
			// configuration screen.
			var pantallas = Dispositivo.Ejecutar(home, "click bttnConfig", "click botonDesregistrar", "back", "click bttnNotificaciones");

			Assert.Contains("labelRegistrado: No Registrado.", pantallas[2]);
			// Unregistering removes every hub registration of the device's token, which leaves an
			// empty list in the file.
			Assert.Equal("[]", File.ReadAllText(Dispositivo.Hub(home)));
			Assert.False(File.Exists(Path.Combine(home, "Documents", "gcm_registration_id")));
			Assert.Contains("=== Configuraciones ===", pantallas[4]);
		}

		[Fact]
		public void CantidadDeNotificaciones_50PorDefectoYGuardaLaElegida()
		{
			var home = Dispositivo.NuevoHome();
			// radio_04 is the 100 option. The default of 50 shows right after the first opening,
			// at index 1.
			var pantallas = Dispositivo.Ejecutar(home, "click bttnConfig", "click radio_04", "back", "click bttnConfig");
			var otroInicio = Dispositivo.Ejecutar(home, "click bttnConfig");

			Assert.Contains("txtViewCantNotificaciones: Notificaciones 50", pantallas[1]);
			Assert.Contains("txtViewCantNotificaciones: Notificaciones 100", pantallas[2]);
			Assert.Contains("radio_04: (x) 100", pantallas[4]);
			// A new process shows the same choice, so it was saved under HOME and not just kept in
			// memory.
			Assert.Contains("radio_04: (x) 100", otroInicio[1]);
		}
	}
}
