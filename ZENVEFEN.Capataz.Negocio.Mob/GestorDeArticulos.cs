/*
 * Manager for Articulo; inherits its reads and disposal from GestorClass unchanged.
 */
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Negocio.Mob
{
	public class GestorDeArticulos : GestorClass<Articulo>
	{
		public GestorDeArticulos ()
		{
		
		}
	}
}
