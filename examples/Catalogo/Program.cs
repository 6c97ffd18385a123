// Ejemplo: el catálogo de artículos sincronizado desde el servicio móvil (CAPATAZ_MOBILE_SERVICE_URL),
// consultado dos veces por un prefijo de código dado en la línea de comandos, y luego entero.
using System;
using System.Linq;
using ZENVEFEN.Capataz.Negocio.Mob;

Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
var prefijo = args.Length > 0 ? args[0] : "";
using (var gestor = new GestorDeArticulos())
{
	for (var vez = 1; vez <= 2; vez++)
	{
		Console.WriteLine("GetWhere {0} (Codigo empieza con \"{1}\"):", vez, prefijo);
		gestor.GetWhere(a => a.Codigo.StartsWith(prefijo)).ToList().ForEach(Console.WriteLine);
		System.Threading.Thread.Sleep(1000); // el pull que lanzó la consulta sigue en curso
	}
	Console.WriteLine("GetAll:");
	gestor.GetAll().ToList().ForEach(Console.WriteLine);
}
