/*
 * Manager for Deposito; inherits its reads and disposal from GestorClass unchanged.
 */
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Negocio.Mob
{
	public class GestorDeDepositos : GestorClass<Deposito>
	{
		public GestorDeDepositos ()
		{
		
		}
	}
}
