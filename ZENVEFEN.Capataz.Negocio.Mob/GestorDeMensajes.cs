/*
 * Local message store operations in which every read first trims old messages through CleanViejos,
 * so only a configured number of the newest remain. Reads then list the messages newest first or
 * count all or unread ones, while deletes and updates pass straight to CrudClass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Android.Util;
using ZENVEFEN.Capataz.Datos.Mob;
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Negocio.Mob
{
	public static class GestorDeMensajes
	{
		static string GenTagLog ()
		{// Genera TAG para Log
			return "### " + new StackFrame (1).GetMethod ().DeclaringType.Name;
		}

		public static IEnumerable<Mensaje> ObtenerTodo ()
		{
			CleanViejos ();
			// Sorting happens after the cleanup, so the list reflects the trimmed set.
			var ret = CrudClass<Mensaje>.SelectAll ().OrderByDescending (m => m.Fecha).ToList ();
			Android.Util.Log.Verbose (GenTagLog (), string.Format ("Se obtuvieron {0} Mensajes.", ret.Count));
			return ret;
		}

		public static int ObtenerCantTotal ()
		{
			CleanViejos ();
			return CrudClass<Mensaje>.FindNumberRecords ();
		}

		public static int ObtenerCantNoLeidos ()
		{
			CleanViejos ();
			return CrudClass<Mensaje>.FindNumberRecords (m => !m.Leido);
		}

		public static bool Eliminar (Mensaje data)
		{
			return CrudClass<Mensaje>.Delete (data);
		}

		public static bool Actualizar (Mensaje data)
		{
			return CrudClass<Mensaje>.Update (data);
		}

		private static void CleanViejos ()
		{
			// Default kept count, used when there is no configuration or its
			// CantidadNotificaciones is zero or negative.
			int cantNotif = 50;
			var configuracion = GestorDeConfiguraciones.ObtenerTodo ();
			if (configuracion.Any () && configuracion.First ().CantidadNotificaciones > 0) {
				cantNotif = configuracion.First ().CantidadNotificaciones;
			}
			// Skip keeps the cantNotif newest by Fecha, so with 60 messages and a limit of 50 the
			// 10 oldest are deleted.
			var mensajesViejos = CrudClass<Mensaje>.SelectAll ().OrderByDescending (m => m.Fecha).Skip (cantNotif);
			foreach (var msgViejo in mensajesViejos) {
				CrudClass<Mensaje>.Delete (msgViejo);
				Log.Debug (GenTagLog (), string.Format ("@@@@@ BORRADO:\r\n@@@@@ IdItem={0}\r\n@@@@@ Fecha={1}\r\n@@@@@ Titulo={2}", msgViejo.IdItem, msgViejo.Fecha, msgViejo.Titulo));
			}
		}
	}
}
