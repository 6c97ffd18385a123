/*
 * Static save, update, delete and list operations for Configuracion records in local storage
 * through CrudClass, with each write logged to the Android debug log under a tag naming the
 * caller's declaring type.
 */
using System.Linq;
using System.Collections.Generic;
using Android.Util;
using System.Diagnostics;
using ZENVEFEN.Capataz.Modelo.Mob;
using ZENVEFEN.Capataz.Datos.Mob;

namespace ZENVEFEN.Capataz.Negocio.Mob
{
	public static class GestorDeConfiguraciones
	{
		static string GenTagLog ()
		{// Genera TAG para Log
			// StackFrame(1) is the method that called GenTagLog, so the tag names that method's
			// declaring type, here GestorDeConfiguraciones.
			return "### " + new StackFrame (1).GetMethod ().DeclaringType.Name;
		}

		public static void Guardar (Configuracion data)
		{
			CrudClass<Configuracion>.InsertUpdate (data);
			Android.Util.Log.Debug (GenTagLog (), string.Format ("Configuración guardada. Cantidad de Notificaciones: {0}.", data.CantidadNotificaciones));
		}

		public static bool Actualizar (Configuracion data)
		{
			Android.Util.Log.Debug (GenTagLog (), string.Format ("Configuración actualizada. Id: {0}.", data.Id));
			return CrudClass<Configuracion>.Update (data);
		}

		public static void Eliminar (Configuracion data)
		{
			CrudClass<Configuracion>.Delete (data);
			Android.Util.Log.Debug (GenTagLog (), string.Format ("Configuración eliminada. Id: {0}.", data.Id));
		}

		public static IEnumerable<Configuracion> ObtenerTodo ()
		{
			// Returns the 25 records with the highest Id, newest first; GestorDeMensajes treats
			// the first one as the current configuration.
			return CrudClass<Configuracion>.SelectAll ().OrderByDescending (m => m.Id).Take (25).ToList ();
		}
	}
}
