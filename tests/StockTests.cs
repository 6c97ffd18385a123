/*
 * Drives the stock screen with scripted commands and reads the rendered screens by index: entry 0
 * is the initial screen and each command adds one, so a query's result sits at the index of its
 * own click.
 */
using Xunit;

namespace ZENVEFEN.Capataz.Tests
{
	public class StockTests
	{
		[Fact]
		public void Consultar_MuestraSaldoYEstadoDelArticulo()
		{
			// Field text carries over between queries, so steps clear the fields they no longer
			// need with a type command that has no value, before searching by code, by description
			// or both.
			var pantallas = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(),
				"click bttnStkArt",
				"type tboxCodigoArticulo T29", "click bttnConsultar",
				"type tboxCodigoArticulo 0200200245", "click bttnConsultar",
				"type tboxCodigoArticulo", "type tboxDescripcionArticulo sae 20w40", "type tboxDescAdi1 medio", "click bttnConsultar",
				"type tboxCodigoArticulo RODAMIENTO_0003", "type tboxDescripcionArticulo", "type tboxDescAdi1", "click bttnConsultar",
				"type tboxCodigoArticulo XYZ", "click bttnConsultar");

			Assert.Contains("=== Stock de Artículos ===", pantallas[1]);
			Assert.Contains("lblResultado: 0100100135 TELEVISOR 29\" PL1 Saldo=0 StockCero", pantallas[3]);
			Assert.Contains("lblResultado: 0200200245 LATERAL LAVARROPAS Saldo=1818 StockBajo", pantallas[5]);
			Assert.Contains("lblResultado: ACEITE_0004 ACEITE SAE 20W40 Saldo=4848 StockMedio", pantallas[9]);
			Assert.Contains("lblResultado: RODAMIENTO_0003 RODILLOS CONICOS Saldo=8282 StockAlto", pantallas[13]);
			// An unknown code reports No Encontrado together with the Error state.
			Assert.Contains("lblResultado: No Encontrado Error", pantallas[15]);
		}

		[Fact]
		public void Limpiar_VaciaLosCamposYElResultado()
		{
			var pantalla = Dispositivo.Ejecutar(Dispositivo.HomeVerificado(),
				"click bttnStkArt", "type tboxCodigoArticulo T29", "type tboxDescAdi2 x", "click bttnConsultar", "click bttnLimpiar")[5];

			Assert.Contains("tboxCodigoArticulo: \"\"", pantalla);
			Assert.Contains("tboxDescAdi2: \"\"", pantalla);
			Assert.Contains("lblResultado: Normal", pantalla);
		}
	}
}
