/*
 * Table-driven checks on three helpers: key normalisation on assignment, lookup of an enum value
 * from its tag, and the relative-age text for timestamps.
 */
using System;
using Xunit;
using ZENVEFEN.Capataz.Modelo;
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Tests
{
	/// <summary>The rules that registering a key, reading the hub's state and listing messages rest on.</summary>
	public class ModeloTests
	{
		/// <summary>
		/// The stored key is trimmed, uppercased and given a dash after its fourth character; any
		/// other shape is stored as an empty string.
		/// </summary>
		[Theory]
		[InlineData("123a45678", "123A-45678")]
		[InlineData(" 123A-45678 ", "123A-45678")]
		[InlineData("12A-345", "")]
		[InlineData("1234-56789", "")]
		public void Llave_SeCorrigeAlFormato999X99999OQuedaVacia(string tecleada, string guardada)
		{
			Assert.Equal(guardada, new LlaveUsuario { Llave = tecleada }.Llave);
		}

		/// <summary>
		/// The tag and the plain word both give Pendiente; an unrecognised tag gives Desconocida.
		/// </summary>
		[Theory]
		[InlineData("_@OK@_", EstadosCuentasMobile.Verificada)]
		[InlineData("_#PEND#_", EstadosCuentasMobile.Pendiente)]
		[InlineData("Pendiente", EstadosCuentasMobile.Pendiente)]
		[InlineData("SUPERVISOR", EstadosCuentasMobile.Desconocida)]
		public void EstadoDeLaRegistracion_SeLeeDeSuTag(string tag, EstadosCuentasMobile estado)
		{
			Assert.Equal(estado, Comunes.GetEnumValFromDescription<EstadosCuentasMobile>(tag));
		}

		/// <summary>
		/// Each case is one second past a threshold, so rounding down gives the expected minutes or
		/// hours.
		/// </summary>
		[Theory]
		[InlineData(0, "Recién")]
		[InlineData(30, "Hace unos momentos")]
		[InlineData(5 * 60 + 1, "Hace 5 min")]
		[InlineData(2 * 3600 + 7 * 60 + 1, "Hace 2h 7m")]
		[InlineData(3 * 86400 + 4 * 3600 + 1, "Hace 3d 4h")]
		public void Antiguedad_DelMensaje(int segundos, string texto)
		{
			Assert.Equal(texto, Comunes.GenStringAntiguedad(DateTime.Now.AddSeconds(-segundos)));
		}
	}
}
