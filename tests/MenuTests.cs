/*
 * Checks that the first rendered screen, before any command is run, shows the title and the three
 * menu buttons, with zero notifications.
 */
using Xunit;

namespace ZENVEFEN.Capataz.Tests
{
	public class MenuTests
	{
		[Fact]
		public void AlIniciar_MuestraElMenuConSusTresBotones()
		{
			var inicio = Dispositivo.Ejecutar(Dispositivo.NuevoHome())[0];

			Assert.Contains("=== CAPATAZ Mobile ===", inicio);
			Assert.Contains("bttnNotificaciones: [Notificaciones (0/0)]", inicio);
			Assert.Contains("bttnStkArt: [Stock de Artículos]", inicio);
			Assert.Contains("bttnConfig: [Configuraciones]", inicio);
		}
	}
}
