/*
 * Keeps this Android device's push registration in an Azure Notification Hub in step with a
 * key-and-user pair. A registration is looked up by the device Guid tag. It is kept only if it has
 * not expired and carries the pair's key and user tags. Otherwise the registrations for the
 * device's token are removed, a new one is created, and it is read back to confirm it. Failed runs
 * are retried on a timer through a static attempt counter, and outcomes are reported through the
 * two static events rather than return values, since the entry points cannot be awaited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ZENVEFEN.Capataz.Modelo;
using ZENVEFEN.Capataz.Modelo.Mob;

//Azure
using ByteSmith.WindowsAzure.Messaging;

namespace ZENVEFEN.Capataz.Comunicacion.Mob.Android
{
	public static class AzureHub
	{
		private const string connectionString = "Endpoint=sb://your-namespace.servicebus.windows.net/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";
		private const string notificationHubPath = "your-notification-hub";
		/// <summary>
		/// One hub client, built once from the constants above and shared by every call.
		/// </summary>
		private static readonly NotificationHub _azuNotHub = new NotificationHub (notificationHubPath, connectionString);
		private const int cantidadReintentos = 10;
		/// <summary>
		/// Counts the attempts of the current registration run. It is reset only by
		/// RegistrarLlaveUsuarioConToken and shared by all runs, so overlapping runs share one
		/// budget.
		/// </summary>
		private static int _intentosEjecutados = 0;
		private const int msEsperaReintento = 2000;

		//Eventos
		public static event EventHandler<LlaveUsuario> CuandoRegistradoLlaveUsuario;
		public static event EventHandler<LlaveUsuario> CuandoDesregistradoLlaveUsuario;

		/// <summary>
		/// Queries the hub by this device's Guid tag, logs every match, and returns the first one
		/// EsRegistracionValida accepts. When offline, on any error, or with no valid match, it
		/// returns a new empty Registration rather than null, so callers test RegistrationId
		/// instead of the reference.
		/// </summary>
		public static async Task<Registration> GetRegistracionLlaveUsuario(LlaveUsuario llaveUsu) //obtiene la registración en azure de esta llave (solo la de este dispositivo)
		{
			Registration reg = new Registration ();
			List<Registration> regsXTags;
			string guid = MobileDevice.Guid;

			global::Android.Util.Log.Info (GenTagLog(), string.Format("##### Obteniendo Registros de MobileDevice.Guid={0}", guid));
			if (Comunes.HayInternet()) {
				try {
					regsXTags = await _azuNotHub.GetRegistrationsByTagAsync (guid);
					global::Android.Util.Log.Info (GenTagLog(), string.Format("##### {0} Registros obtenidos para MobileDevice.Guid={1}", regsXTags.Count(), guid));
					regsXTags.ForEach(r => {
						global::Android.Util.Log.Info(GenTagLog(), "Llave={0} Usuario={1} Tags={2} Vence={3} RegID={4} Actualizado={5} Generado={6} PNS={7}",
						                      GetLlaveFromAzureRegistration(r, llaveUsu.Llave),
						                      GetUsuarioFromAzureRegistration(r, llaveUsu.Usuario),
						                      String.Join(",",r.Tags),
						                      r.ExpiresAt,r.RegistrationId,r.UpdatedAt,r.PublishedAt,
						                      r.PnsToken);
					});

					Registration valida = regsXTags.FirstOrDefault (r => EsRegistracionValida (llaveUsu, r));
					if (valida != null)
						reg = valida;
				} catch (Exception ex) {
					global::Android.Util.Log.Info(GenTagLog(), string.Format("@@@ ERROR=={0}",ex));
				}
			}
			return reg;
		}

		private static bool EsRegistracionValida(LlaveUsuario llaveUsu, Registration reg)
		{
			// Valid means an expiry later than now in UTC, plus tags exactly equal to the pair's
			// key and user. The helpers return an empty string when nothing matches, so a missing
			// tag fails the comparison unless the key or user is itself empty.
			if (reg!=null && reg.ExpiresAt.HasValue && reg.ExpiresAt > DateTime.UtcNow &&
				GetLlaveFromAzureRegistration (reg, llaveUsu.Llave) == llaveUsu.Llave &&
				GetUsuarioFromAzureRegistration (reg, llaveUsu.Usuario) == llaveUsu.Usuario) 
				return true;
			else 
				return false;
		}

		/// <summary>
		/// Callers cannot await this method; completion is signalled by
		/// CuandoDesregistradoLlaveUsuario, which is raised with a null sender even when nothing
		/// was found or unregistered.
		/// </summary>
		public static async void EliminarRegistro(LlaveUsuario llaveUsu)
		{
			Registration reg = await GetRegistracionLlaveUsuario (llaveUsu);
			// Removes every hub registration for the found token; when the token is blank,
			// EliminaRegistracion does nothing.
			await EliminaRegistracion (reg.PnsToken);
			llaveUsu.AzureReg = false;
			if (CuandoDesregistradoLlaveUsuario != null)
				CuandoDesregistradoLlaveUsuario (null, llaveUsu);
		}
		public static void RegistrarLlaveUsuario(LlaveUsuario llaveUsuario)
		{
			string pnsToken = GetPnsToken ();
			RegistrarLlaveUsuarioConToken (llaveUsuario, pnsToken);
		}
		public static void RegistrarLlaveUsuarioConToken(LlaveUsuario llaveUsuario, string pnsToken)
		{
			// Starts a fresh budget of cantidadReintentos attempts for this run.
			_intentosEjecutados = 0;
			Registrar (pnsToken, llaveUsuario);
		}


		private async static void Registrar(string pnsToken, LlaveUsuario llaveUsu)
		{
			Registration reg;

			// A blank token, as GetPnsToken returns when GCM registration fails, ends the run with
			// no retry.
			if (!string.IsNullOrWhiteSpace (pnsToken)) {
				_intentosEjecutados++;

				global::Android.Util.Log.Info (GenTagLog(), string.Format("##### Registración {3}/{4} para Id={0} Llave={1}, Usu={2} ####",
					llaveUsu.IdItem,llaveUsu.Llave, llaveUsu.Usuario,
					_intentosEjecutados, cantidadReintentos));
			
                //Si ya existe la registración para llave usuario, la elimina
                reg = await GetRegistracionLlaveUsuario(llaveUsu);
                // An existing valid registration with the same token is kept; otherwise old
                // registrations for that token are cleared before a new one is added.
                if (reg == null || reg.RegistrationId == null || reg.PnsToken != pnsToken) {
					await EliminaRegistracion (reg.PnsToken);

					//Agrega la nueva registración pnsToken
					reg = await AgregaRegistracion (pnsToken, llaveUsu); 
				}
				// A failed add and a read-back that does not validate both count as a failed
				// attempt.
				if (reg==null || reg.RegistrationId == null)
					Reintentar (pnsToken, llaveUsu);
			}
		}


		/// <summary>
		/// Example: attempt 1 fails with the counter at 1, below 10, so it waits 2000 ms and calls
		/// Registrar again. Attempt 10 leaves the counter at 10 and the run gives up, so there are
		/// at most 10 attempts and 9 waits, 18 s in all.
		/// </summary>
		private async static void Reintentar(string pnsToken, LlaveUsuario llaveUsu)
		{
			if (_intentosEjecutados < cantidadReintentos) {
				global::Android.Util.Log.Debug (GenTagLog(), string.Format("@@@@ Falló Registración {0}/{1}, se reintentará en {2}ms", _intentosEjecutados,cantidadReintentos,msEsperaReintento));
				await Task.Delay (msEsperaReintento);
				Registrar (pnsToken,llaveUsu);
			} else {
				global::Android.Util.Log.Debug (GenTagLog(), string.Format("@@@@@@@@@@@@ {0} INTENTOS AGOTADOS!!!",cantidadReintentos));	
			}
		}

		/// <summary>
		/// Returns the read-back registration from GetRegNueva, or null when the token is blank,
		/// the device is offline, registration throws, or the read-back is not valid.
		/// </summary>
		private async static Task<Registration> AgregaRegistracion(string pnsToken, LlaveUsuario llaveUsu) //en realidad reemplaza o crea, no agrega siempre crea nueva
		{
			Registration regNva = null, reg;
			if (!string.IsNullOrWhiteSpace (pnsToken)) {
				if (Comunes.HayInternet()) {
					try {
						regNva = RegistrationFactory (pnsToken, llaveUsu);
						global::Android.Util.Log.Info (GenTagLog(), string.Format("##### Registrando... Llave={0} Usuario={1} Tags={2} Vence={3} RegID={4} PSN={5}",llaveUsu.Llave, llaveUsu.Usuario,string.Join(",", regNva.Tags),regNva.ExpiresAt,regNva.RegistrationId,regNva.PnsToken));
						Registration regNva2 = await _azuNotHub.RegisterAsync (regNva);
						global::Android.Util.Log.Info (GenTagLog(), string.Format("##### ___Registró___ Llave={0} Usuario={1} Tags={2} Vence={3} RegID={4} PSN={5}",llaveUsu.Llave, llaveUsu.Usuario,string.Join(",", regNva2.Tags),regNva2.ExpiresAt,regNva2.RegistrationId,regNva2.PnsToken));
						// The result of RegisterAsync is only logged; success is judged by
						// fetching the registrations again and validating them.
						reg = await GetRegNueva(llaveUsu);
					} catch (Exception ex) {
						global::Android.Util.Log.Info (GenTagLog(), string.Format("@@@ ERROR={0}",ex));
						reg = null;
					}
				} else
					reg = regNva;
			} else
				reg = regNva;
			
			return reg;
		}


		private static Registration RegistrationFactory(string pnsToken, LlaveUsuario llaveUsu)
		{
			// Tags carry the key and user upper-cased, the pending state description, the device
			// description and its Guid; the Guid tag is the one GetRegistracionLlaveUsuario
			// searches by.
			string[] tags = new string[]{ llaveUsu.Llave.ToUpper(), llaveUsu.Usuario.ToUpper(),
				Comunes.GetDescripcionEnum(EstadosCuentasMobile.Pendiente),
				MobileDevice.GetDescripcion(),
				MobileDevice.Guid};
			Registration reg = new Registration {
				PnsToken = pnsToken, 
				Tags = tags.OrderBy(t => t)
			};
			return reg;
		}
		private static string GetLlaveFromAzureRegistration(Registration reg, string numLlave)
		{
			// Exact, case-sensitive match, so the result is either numLlave or an empty string.
			string num = reg.Tags.Where (t => t == numLlave).FirstOrDefault ();
			if (string.IsNullOrEmpty (num))
				num = "";
			return num;
		}
		private static string GetUsuarioFromAzureRegistration(Registration reg, string nombreUsu)
		{
			string usu = reg.Tags.Where (t => t == nombreUsu).FirstOrDefault ();
			if (string.IsNullOrEmpty (usu))
				usu = "";
			return usu;
		}
		public static EstadosCuentasMobile GetEstadoFromAzureRegistration(Registration reg)
		{
			string tag = GetTagEstadoFromAzureRegistration (reg);
			// When the registration has no state tag, an empty string is passed to
			// GetEnumValFromDescription.
			EstadosCuentasMobile est = Comunes.GetEnumValFromDescription<EstadosCuentasMobile> (tag);
			return est;
		}

		private static async Task<Registration> GetRegNueva(LlaveUsuario llaveUsu)
		{
			Registration reg = await GetRegistracionLlaveUsuario (llaveUsu);
			if (EsRegistracionValida (llaveUsu, reg)) { 
				// es la registración correcta que corresponde a esta llave y este dispositivo
				global::Android.Util.Log.Info (GenTagLog(), string.Format("##### **REGISTRADO** Llave={0} Usuario={1} Tags={2} Vence={3} RegID={4} PSN={5}",llaveUsu.Llave, llaveUsu.Usuario,string.Join(",", reg.Tags),reg.ExpiresAt,reg.RegistrationId,reg.PnsToken));
				// On success the pair is marked as registered and takes its state from the
				// registration's tags, then CuandoRegistradoLlaveUsuario fires with a null sender.
				llaveUsu.AzureReg = true;
				llaveUsu.Estado = GetEstadoFromAzureRegistration (reg);
				if (CuandoRegistradoLlaveUsuario != null)
					CuandoRegistradoLlaveUsuario (null, llaveUsu);
			} else
				reg = null;
			
			return reg;
		}
			

		private static async Task EliminaRegistracion(string pnsToken)
		{
			if (!string.IsNullOrWhiteSpace (pnsToken)) {
				if (Comunes.HayInternet ()) {
					try {
						global::Android.Util.Log.Info (GenTagLog(), string.Format("##### Desregistrando... PnsToken={0}",pnsToken));
						// Errors are logged and swallowed, so callers carry on as if unregistering
						// worked.
						await _azuNotHub.UnregisterAllAsync (pnsToken);
						global::Android.Util.Log.Info (GenTagLog(), string.Format("##### **DESREGISTRADO** PnsToken={0}",pnsToken));
					} catch (Exception ex) {
						global::Android.Util.Log.Info (GenTagLog(), string.Format("@@@ ERROR={0}",ex));
					}
				}
			}
		}
		private static string GetTagEstadoFromAzureRegistration(Registration reg)
		{
			string estado = "";
			if (reg != null && reg.Tags != null) {
				// Picks the first tag that maps to a state other than Desconocida.
				estado = reg.Tags.Where (t =>
					Comunes.GetEnumValFromDescription<EstadosCuentasMobile> (t) != EstadosCuentasMobile.Desconocida).FirstOrDefault();
			}
			if (string.IsNullOrEmpty (estado))
				estado = "";
			return estado;
		}
		private static string GenTagLog()
		{
			// StackFrame(1) is the caller of this method, so the log tag names the type that
			// declares the calling method.
			return "### " + (new System.Diagnostics.StackFrame(1).GetMethod().DeclaringType.Name);
		}
		private static string GetPnsToken()
		{
			string id="";
			// Registers the device with GCM only if it is not yet registered, then checks again;
			// an empty string comes back if registration did not take.
			GcmConector.ChequeaDispositivo();
			if (!GcmConector.EstaRegistrado ()) 
				GcmConector.RegistrarDispositivo ();
			if (GcmConector.EstaRegistrado ()) 
				id=GcmConector.ObtenerIdRegistracionDispositivo ();

			return id;
		}
	}
}
