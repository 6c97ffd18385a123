/*
 * Answers stock-balance lookups against a fixed in-memory list of articles built by
 * CargaStocksDeArticulos, not against the database. The list is created once and kept in a static
 * field that every instance shares. GetSaldo filters it with case-insensitive substring tests and
 * returns the first match in article-code order. A search that finds nothing, or throws while
 * filtering, still returns an object. That object is a placeholder whose Articulo.Codigo is null
 * and whose Descripcion gives the reason.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Datos.Mob
{
    public class CrudDeStockDeArticulos
	{
        /// <summary>
        /// Filled when the type is initialised, before this field is first read, so all lookups
        /// search the same records and Ids.
        /// </summary>
        static IEnumerable<StockDeArticulo> listaStkArt = CargaStocksDeArticulos();

		public StockDeArticulo GetSaldo(string codigoDeposito, string codigoArticulo, string descripcion,
			string descAdic1, string descAdic2, string descAdic3)
		{
			StockDeArticulo result;
			// These calls come before the try, so a null argument throws here and reaches the
			// caller instead of producing a placeholder.
			codigoDeposito = codigoDeposito.ToUpper();
			codigoArticulo = codigoArticulo.ToUpper();
			descripcion = descripcion.ToUpper();
			descAdic1 = descAdic1.ToUpper();
			descAdic2 = descAdic2.ToUpper();
			descAdic3 = descAdic3.ToUpper();
			try
			{
				// Each test is Contains on upper-cased text, so an empty argument matches every
				// row. The code argument may hit Codigo, CodBarra or Sinonimo. Every loaded
				// Deposito.Codigo is empty, so only an empty codigoDeposito matches anything.
				// Example: with codigoArticulo "tv3" and the other arguments empty, the query
				// matches Sinonimo TV34 and TV36. Ordering by Codigo puts "0100100136" first, so
				// IdInt 2 is returned with Saldo 0.
				result = (from s in listaStkArt
					where s.Deposito.Codigo.ToUpper().Contains(codigoDeposito)
					&& (s.Articulo.Codigo.ToUpper().Contains(codigoArticulo)||s.Articulo.CodBarra.ToUpper().Contains(codigoArticulo)||s.Articulo.Sinonimo.ToUpper().Contains(codigoArticulo))
					&& s.Articulo.Descripcion.ToUpper().Contains(descripcion)
					&& s.Articulo.DescAdic1.ToUpper().Contains(descAdic1)
					&& s.Articulo.DescAdic2.ToUpper().Contains(descAdic2)
					&& (s.Articulo.DescAdic3 ?? "").ToUpper().Contains(descAdic3)
					orderby s.Articulo.Codigo
					select s).FirstOrDefault<StockDeArticulo>();
				// A miss yields a placeholder rather than null, which callers can recognise by its
				// null Articulo.Codigo.
				if (result == null)
				{
					result = new StockDeArticulo
					{
						Articulo = new Articulo
						{
							Codigo = null
						}
					};
					result.Articulo.Descripcion = "No Encontrado";
				}
			}
			catch (Exception ex)
			{
				// Reached when filtering throws, for instance on a null tested field other than
				// DescAdic3. The placeholder matches the not-found case except that Descripcion
				// holds the exception message.
				result = new StockDeArticulo
				{
					Articulo = new Articulo
					{
						Codigo = null
					}
				};
				result.Articulo.Descripcion = ex.Message;
			}
			return result;
		}

        /// <summary>
        /// Builds the article list and wraps each article in a stock record; the result is read
        /// only through the static field.
        /// </summary>
        private static IEnumerable<StockDeArticulo> CargaStocksDeArticulos()
        {
            var arts = new List<Articulo>();

            // No entry assigns DescAdic3, and the search treats a null DescAdic3 as empty.
            arts.Add(new Articulo(){ IdInt = 1, Codigo = "0100100135", Descripcion = "TELEVISOR 29\" PL1", CodBarra = "T29", Sinonimo = "TV29", StockMin = 2000, StockMax = 5000, DescAdic1 = "CERO", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 2, Codigo = "0100100136", Descripcion = "TELEVISOR 34\" TRINORMA", CodBarra = "T34", Sinonimo = "TV34", StockMin = 2000, StockMax = 5000, DescAdic1 = "CERO", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 3, Codigo = "0100100150", Descripcion = "TELEVISOR 42\" PLASMA", CodBarra = "T42", Sinonimo = "TV42", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 4, Codigo = "0100100151", Descripcion = "TELEVISOR 40\" PLASMA", CodBarra = "T40", Sinonimo = "TV40", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 5, Codigo = "0100100152", Descripcion = "TELEVISOR 36\" LCD", CodBarra = "T36", Sinonimo = "TV36", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            // Codes 010030001, 010030001BLA and 010030001CA all contain "010030001". A search for
            // that code returns the shortest one, IdInt 6, because it sorts first, and its Saldo
            // is 606.
            arts.Add(new Articulo(){ IdInt = 6, Codigo = "010030001", Descripcion = "VENT.DE TECHO MADERA 4 PALAS", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 7, Codigo = "010030001BLA", Descripcion = "VENT.DE TECHO MADERA 4 PALAS", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 8, Codigo = "010030001CA", Descripcion = "VENT.DE TECHO MADERA 4 PALAS", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            // IdInt values skip numbers, here from 8 to 16, and Saldo is derived from IdInt rather
            // than from list position.
            arts.Add(new Articulo(){ IdInt = 16, Codigo = "0200200065", Descripcion = "PATA LAVARROPAS 5X5 cm", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 17, Codigo = "0200200092", Descripcion = "PALETA LAVARROPAS 4P", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 18, Codigo = "0200200245", Descripcion = "LATERAL LAVARROPAS", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "BAJO", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 24, Codigo = "030006527", Descripcion = "PORTA CD 50", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 25, Codigo = "030006528", Descripcion = "PORTA CD 50", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 26, Codigo = "03000701", Descripcion = "PILAS AA  DESECHABLES", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 27, Codigo = "03000702", Descripcion = "PILAS AA  RECARGABLES", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 28, Codigo = "03000703", Descripcion = "PILAS AAA  DESECHABLES", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "MEDIO", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 44, Codigo = "ACA_FILTRO_0002", Descripcion = "FILTRO DE AIRE", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 45, Codigo = "ACEITE_0001", Descripcion = "ACEITE SAE W40", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 46, Codigo = "ACEITE_0002", Descripcion = "ACEITE HIDRAULICO", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 47, Codigo = "ACEITE_0003", Descripcion = "ACEITE SAE 20W40", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 48, Codigo = "ACEITE_0004", Descripcion = "ACEITE SAE 20W40", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "MEDIO", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 49, Codigo = "ACEITE_0005", Descripcion = "ACEITE W90", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 50, Codigo = "ACE_FILTRO_0001", Descripcion = "FILTRO DE ACEITE FRAM", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 51, Codigo = "ACE_FILTRO_0002", Descripcion = "FILTRO DE ACEITE FRAM", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 52, Codigo = "BS1030NT", Descripcion = "Artículo BS1030NT", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 53, Codigo = "BS1222NR", Descripcion = "Artículo BS1222NR", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 54, Codigo = "BS3150NT", Descripcion = "Artículo BS3150NT", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 58, Codigo = "BS431029", Descripcion = "Artículo BS431029", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 59, Codigo = "BS431031", Descripcion = "Artículo BS431031", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 66, Codigo = "BSCP005NT", Descripcion = "Artículo BSCP005NT", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 69, Codigo = "BSJF012NR", Descripcion = "Artículo BSJF012NR", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 70, Codigo = "BSJP004NR", Descripcion = "Artículo BSJP004NR", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            arts.Add(new Articulo(){ IdInt = 81, Codigo = "RODAMIENTO_0002", Descripcion = "AXIALES", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "", DescAdic2 = ""});
            // DescAdic1 "ALTO" appears on IdInt 82 and 83. A descAdic1 of "alto" with the other
            // arguments empty returns RODAMIENTO_0003, which sorts before VELCRO, with Saldo 8282.
            arts.Add(new Articulo(){ IdInt = 82, Codigo = "RODAMIENTO_0003", Descripcion = "RODILLOS CONICOS", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "ALTO", DescAdic2 = ""});
            arts.Add(new Articulo() { IdInt = 83, Codigo = "VELCRO", Descripcion = "VELCRO", CodBarra = "", Sinonimo = "", StockMin = 2000, StockMax = 5000, DescAdic1 = "ALTO", DescAdic2 = "" });


            // Every record gets a fresh GUID Id and a Deposito with an empty code. Saldo is 0 when
            // IdInt is below 5 and otherwise IdInt*100+IdInt, so IdInt 5 gives 505, 16 gives 1616
            // and 83 gives 8383.
            var lstStks = arts.Select(a => new StockDeArticulo
            {
                Id = Guid.NewGuid().ToString(),
                Articulo = a,
                Deposito = new Deposito { Codigo = "" },
                Saldo = a.IdInt < 5 ? 0 : a.IdInt*100+a.IdInt
            }).ToList();
            

            // ToList materialises the records here, so the GUIDs and objects are made once; a lazy
            // query would create new ones each time the static field is enumerated.
            return lstStks;
        }
	}
}
