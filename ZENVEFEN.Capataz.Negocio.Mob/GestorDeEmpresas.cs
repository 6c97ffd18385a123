/*
 * Manager for Empresa; inherits its reads and disposal from GestorClass unchanged.
 */
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Negocio.Mob
{
	public class GestorDeEmpresas : GestorClass<Empresa>
	{
		public GestorDeEmpresas ()
		{
		
		}
	}
}
