using System;
using System.Linq;
using System.Collections.Generic;
using ZENVEFEN.Capataz.Datos.Mob;
using ZENVEFEN.Capataz.Comunicacion.Mob.Android;
using ZENVEFEN.Capataz.Modelo;
using ZENVEFEN.Capataz.Modelo.Mob;

namespace ZENVEFEN.Capataz.Negocio.Mob
{
	/// <summary>
	/// Keeps LlaveUsuario rows in the local store and their registrations in AzureHub; every
	/// successful local change raises CuandoLlaveUsuarioActualizado with a null sender.
	/// </summary>
	public static class GestorDeLlavesUsu
	{
		/// <summary>
		/// Este evento se produce cuando una LlaveUsuario es actualizada.
		/// </summary>
		/// <remarks>
		/// <para>
		/// La actualización se produce por las siguientes causas:
		/// </para>
		/// <list type="bullet">
		/// <item>
		/// <description> Cuando se agrega una. </description>
		/// </item>
		/// <item>
		/// <description> Cuando se actualiza una. </description>
		/// </item>
		/// <item>
		/// <description> Cuando se elimina una. </description>
		/// </item>
		/// <item>
		/// <description> Cuando se actualiza el Detalle de la Registración en el servidor de notificaciones (Azure Hub). </description>
		/// </item>
		/// </list>
		/// </remarks>
		public static event EventHandler<LlaveUsuario> CuandoLlaveUsuarioActualizado;

		/// <summary>
		/// Runs on first use of the class, so GCM and AzureHub events are only handled after some
		/// member here has been touched. The handlers are never removed.
		/// </summary>
		static GestorDeLlavesUsu ()
		{
			GcmService.AlRegistrarDispositivo += GcmService_AlRegistrarDispositivo;
			AzureHub.CuandoRegistradoLlaveUsuario += AzureHub_CuandoRegistracionLlaveUsuario;
		}

		/// <summary>
		/// Retorna todas las LlavesUsuario que hay almacenadas.
		/// </summary>
		/// <returns>Devuelve todas las LlavesUsuario que hay en la Base de Datos.</returns>
		public static IEnumerable<LlaveUsuario> ObtenerTodo ()
		{
			return CrudClass<LlaveUsuario>.SelectAll ();
		}

		/// <summary>
		/// Guarda una LlaveUsuario sólo en forma local (NO en AzureHub).
		/// </summary>
		/// <param name="data">LlaveUsuario a guardar.</param>
		/// <returns>
		/// Retorna un resultado booleano (true=éxito, false=NO guardado).
		/// </returns>
		/// <remarks>
		/// Se dispara el evento "CuandoLlaveUsuarioActualizado" si se produjo el guardado.
		/// </remarks>
		public static bool Guardar (LlaveUsuario data)
		{
			bool ret = false;
			if (CrudClass<LlaveUsuario>.InsertUpdate (data)) {		// intento guardar
				if (CuandoLlaveUsuarioActualizado != null) {		// Si se guardó y hay listeners ...
					CuandoLlaveUsuarioActualizado (null, data);		// ... llamo al listener
				}				
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Permite actualizar una LlaveUsuario sólo en forma local (NO en AzureHub).
		/// </summary>
		/// <param name="data">LlaveUsuario a actualizar.</param>
		/// <returns>
		/// Retorna un resultado booleano (true=éxito, false=NO guardado).
		/// </returns>
		/// <remarks>
		/// Se dispara el evento "CuandoLlaveUsuarioActualizado" si se produjo el guardado.
		/// </remarks>
		public static bool Actualizar (LlaveUsuario data)
		{
			bool ret = false;
			if (CrudClass<LlaveUsuario>.Update (data)) {		// intento guardar
				if (CuandoLlaveUsuarioActualizado != null) {		// Si se guardó y hay listeners ...
					CuandoLlaveUsuarioActualizado (null, data);		// ... llamo al listener
				}				
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Permite eliminar una LlaveUsuario <i><b>incluído AzureHub</b></i>.
		/// </summary>
		/// <param name="data">LlaveUsuario a eliminar.</param>
		/// <returns>Retorna un resultado booleano (true=éxito, false=NO eliminado).</returns>
		/// <remarks>
		/// Se dispara el evento "CuandoLlaveUsuarioActualizado" si se produjo la eliminación.
		/// </remarks>
		public static bool Eliminar (LlaveUsuario data)
		{
			// The AzureHub removal happens first and its outcome is not checked; the return value
			// reflects only the local delete.
			AzureHub.EliminarRegistro (data);// Elimina de AzureHub
			bool ret = false; // Ahora elimina localmente
			if (CrudClass<LlaveUsuario>.Delete (data)) {		// intento eliminar
				if (CuandoLlaveUsuarioActualizado != null) {		// Si se eliminó y hay listeners ...
					CuandoLlaveUsuarioActualizado (null, data);		// ... llamo al listener
				}				
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Permite registrar una LlaveUsuario <i><b>en AzureHub</b></i>.
		/// </summary>
		/// <remarks>
		/// El registro se hace <b>exclusivamente</b> en AzureHUB.
		/// </remarks>
		/// <param name="data">LlaveUsuario a registrar.</param>
		public static void Registrar (LlaveUsuario data)
		{
			AzureHub.RegistrarLlaveUsuario (data);
		}

		/// <summary>
		/// Verifica si la registración (AzureHub) y el modelo local (SQLite) son compatibles con el estado instalado del dispositivo.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Pasos de funcionamiento:
		/// </para>
		/// <list type="number">
		/// <item>
		/// <description> Obtengo el Detalle de la Registración desde AzureHub para la Llave de Usuario.</description>
		/// </item>
		/// <item>
		/// <description> Obtengo el STATUS correspondiente al Detalle de la Registración de AzureHub. </description>
		/// </item>
		/// <item>
		/// <description> Si el STATUS de AzureHub es distinto al STATUS del Modelo Local (modelo SQLite), 
		/// o la llave aún no figuraba registrada en AzureHub, entonces actualizo el Modelo Local.
		/// </description>
		/// </item>
		/// </list>
		/// </remarks>
		/// <param name="llaveUsu">La LlaveUsuario cuya registración se consulta en AzureHub</param>
		public async static System.Threading.Tasks.Task SetEstadoFromAzure (LlaveUsuario llaveUsu)
		{
			var registration = await AzureHub.GetRegistracionLlaveUsuario (llaveUsu);
			EstadosCuentasMobile estadoFromAzure = AzureHub.GetEstadoFromAzureRegistration (registration);
			bool hayCambios = false;
			// A Desconocida answer leaves AzureReg as it was and never counts as a change.
			if (estadoFromAzure != EstadosCuentasMobile.Desconocida) {
				hayCambios = !llaveUsu.AzureReg || estadoFromAzure != llaveUsu.Estado;
				llaveUsu.AzureReg = true;
			}
			// Estado is overwritten in memory even when nothing is saved, so the caller sees
			// Desconocida while the stored row keeps its last known state.
			llaveUsu.Estado = estadoFromAzure;	
			if (hayCambios) {
				// Actualizar raises CuandoLlaveUsuarioActualizado, and ConfiguracionesActivity
				// reacts by calling this method again. That loop stops only because the second
				// pass finds no change.
				GestorDeLlavesUsu.Actualizar (llaveUsu);
			}
		}

		/// <summary>
		/// Registra en AzureHub todas las LlavesUsuario con el nuevo Token.
		/// </summary>
		/// <param name="sender">El que emite el evento (el caller).</param>
		/// <param name="e">El Token que GCM envía al Azure Hub para que pueda identificarse y recibir mensajes por ese medio.</param>
		static void GcmService_AlRegistrarDispositivo (object sender, string e)
		{
			// ToList takes a snapshot of the stored keys, then each one is registered again with
			// the new GCM token.
			ObtenerTodo ().ToList ().ForEach (lu => {
				AzureHub.RegistrarLlaveUsuarioConToken (lu, e);
			});
		}

		/// <summary>
		/// Se llama cuando el registro del dispositivo se realizó en AzureHub.
		/// </summary>
		/// <param name="sender">Objeto que llama al evento</param>
		/// <param name="e">LlaveUsuario a registar</param>
		static void AzureHub_CuandoRegistracionLlaveUsuario (object sender, LlaveUsuario e)
		{
			// Persists the registration result locally, which raises CuandoLlaveUsuarioActualizado
			// as well.
			Actualizar (e);
		}
	}
}
