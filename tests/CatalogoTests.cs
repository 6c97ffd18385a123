/*
 * Tests GestorDeArticulos in this process against a mobile service imitated by an HttpListener on
 * a free local port. The static constructor gives the whole class one fresh HOME, so both tests
 * share one local store and use different code prefixes to keep their rows apart. Servir points
 * CAPATAZ_MOBILE_SERVICE_URL at the listener. Because the pull runs in the background, Esperar
 * polls a query until its condition holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZENVEFEN.Capataz.Negocio.Mob;

namespace ZENVEFEN.Capataz.Tests
{
	/// <summary>GestorDeArticulos in this process, its store under a HOME of its own, the mobile service an HttpListener.</summary>
	public class CatalogoTests
	{
		static CatalogoTests()
		{
			// HOME/Documents is created before any GestorDeArticulos opens its store under HOME.
			var home = Dispositivo.NuevoHome();
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			Environment.SetEnvironmentVariable("HOME", home);
		}

		static HttpListener Servir(string prefijo)
		{
			// Binding to port 0 lets the system pick a free port. The TcpListener is stopped
			// before the HttpListener takes that port.
			var libre = new TcpListener(IPAddress.Loopback, 0);
			libre.Start();
			var url = $"http://127.0.0.1:{((IPEndPoint)libre.LocalEndpoint).Port}/";
			libre.Stop();
			var servicio = new HttpListener();
			servicio.Prefixes.Add(url);
			servicio.Start();
			Environment.SetEnvironmentVariable("CAPATAZ_MOBILE_SERVICE_URL", url);
			// The prefix makes the ids and codes unique to each test, for example "PULL" gives
			// PULL-1 TORNILLO and PULL-2 TUERCA.
			var articulos = Encoding.UTF8.GetBytes($"[{{\"id\":\"{prefijo}a\",\"CodArticu\":\"{prefijo}-1\",\"Descripcio\":\"TORNILLO\"}},"
				+ $"{{\"id\":\"{prefijo}b\",\"CodArticu\":\"{prefijo}-2\",\"Descripcio\":\"TUERCA\"}}]");
			Task.Run(async () =>
			{
				while (servicio.IsListening)
				{
					var pedido = await servicio.GetContextAsync();
					// Any other path gets 404, but the body is the same JSON.
					pedido.Response.StatusCode = pedido.Request.Url.AbsolutePath == "/tables/Articulo" ? 200 : 404;
					pedido.Response.OutputStream.Write(articulos);
					pedido.Response.Close();
				}
			});
			return servicio;
		}

		static T Esperar<T>(Func<T> consulta, Func<T, bool> hasta)
		{
			var resultado = consulta();
			// Waits at most 50 more tries of 100 ms, about 5 s. It returns the last result even if
			// the condition never held, so the caller's assertion reports the failure.
			for (var i = 0; i < 50 && !hasta(resultado); i++)
			{
				Thread.Sleep(100);
				resultado = consulta();
			}
			return resultado;
		}

		[Fact]
		public void GetWhere_TraeLaTablaDelServicioYConsultaLaLocal()
		{
			using (Servir("PULL"))
			using (var gestor = new GestorDeArticulos())
			{
				var articulos = Esperar(() => gestor.GetWhere(a => a.Codigo.StartsWith("PULL-1")).ToList(), l => l.Count > 0);
				Assert.Equal("TORNILLO", Assert.Single(articulos).Descripcion);
				// The pull stores only rows that match the query, so PULL-2 stays out until the
				// broader "PULL" query below.
				Assert.DoesNotContain(gestor.GetAll(), a => a.Codigo == "PULL-2");

				Esperar(() => gestor.GetWhere(a => a.Codigo.StartsWith("PULL")).ToList(), l => l.Count == 2);
				Assert.Equal(new[] { "PULL-1", "PULL-2" }, gestor.GetAll().Select(a => a.Codigo).Where(c => c.StartsWith("PULL")).OrderBy(c => c));
			}
		}

		[Fact]
		public void GetWhere_SinServicio_RespondeLoGuardadoYRegistraQueFallo()
		{
			// The store is filled while the service runs. Leaving the block stops the listener,
			// but the variable still points at its URL.
			using (Servir("OFF"))
			using (var gestor = new GestorDeArticulos())
				Esperar(() => gestor.GetWhere(a => a.Codigo.StartsWith("OFF")).ToList(), l => l.Count == 2);

			var texto = new StringWriter();
			// The log is written from a background thread. The synchronized writer locks on
			// itself, so the reader's lock(log) excludes concurrent writes.
			var log = TextWriter.Synchronized(texto);
			var error = Console.Error;
			Console.SetError(log);
			try
			{
				using (var gestor = new GestorDeArticulos())
				{
					Assert.Equal(2, gestor.GetWhere(a => a.Codigo.StartsWith("OFF")).Count());
					Assert.Contains("PULL ArticuloWhere =>", Esperar(() => { lock (log) return texto.ToString(); }, s => s.Contains("PULL ArticuloWhere =>")));
				}
			}
			finally
			{
				// Console.Error is process-wide, so it is restored even when an assertion fails.
				Console.SetError(error);
			}
		}
	}
}
