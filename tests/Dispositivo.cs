using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace ZENVEFEN.Capataz.Tests
{
	/// <summary>Runs the app on the device stand-in, in a process of its own with its own HOME.</summary>
	static class Dispositivo
	{
		/// <summary>
		/// Each call makes a new, empty directory, so no run sees another's hub, settings or
		/// messages.
		/// </summary>
		public static string NuevoHome() => Directory.CreateTempSubdirectory("capataz").FullName;

		public static string Hub(string home) => Path.Combine(home, "Documents", "your-notification-hub.json");

		/// <summary>Starts the app, types the commands and returns the screens: [0] at the start, [i] after command i.</summary>
		public static string[] Ejecutar(string home, params string[] comandos) => Ejecutar(home, out _, comandos);

		/// <summary>As Ejecutar, and also hands back the app's log.</summary>
		public static string[] Ejecutar(string home, out string log, params string[] comandos)
		{
			var registro = new StringBuilder();
			var inicio = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Device.dll"))
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true
			};
			inicio.Environment["HOME"] = home;
			using (var proceso = Process.Start(inicio))
			{
				// Stderr is drained on another thread while stdout is read here, so neither pipe
				// can fill and stall the app; the lock guards the shared builder.
				proceso.ErrorDataReceived += (s, e) => { lock (registro) registro.AppendLine(e.Data); };
				proceso.BeginErrorReadLine();
				proceso.StandardInput.Write(string.Join("\n", comandos) + "\n");
				// Closing stdin gives the app end of input, so it exits and ReadToEnd returns.
				proceso.StandardInput.Close();
				var salida = proceso.StandardOutput.ReadToEnd();
				proceso.WaitForExit();
				lock (registro) log = registro.ToString();
				// Splitting on the prompt gives one screen per command, plus the screen before the
				// first prompt at [0].
				return salida.Split("\n> ");
			}
		}

		/// <summary>Registers user SUPERVISOR with key 123A-45678, has CAPATAZ verify it on the hub, and opens the configuration screen once more to read it.</summary>
		public static string HomeVerificado()
		{
			var home = NuevoHome();
			Ejecutar(home, "click bttnConfig", "click botonRegistrar", "type txtNombreUsuario supervisor", "type txtNroLlave 123A45678", "dialog Registrar");
			// Swapping the pending tag for the OK tag stands in for CAPATAZ verifying the account.
			File.WriteAllText(Hub(home), File.ReadAllText(Hub(home)).Replace("_#PEND#_", "_@OK@_"));
			Ejecutar(home, "click bttnConfig");
			return home;
		}
	}
}
