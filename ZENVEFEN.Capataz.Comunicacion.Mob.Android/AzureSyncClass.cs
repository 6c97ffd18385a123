/*
 * Keeps a local SQLite copy of one table of type T and syncs it with the mobile service through an
 * offline sync table. The constructor creates the client, builds the store file in the personal
 * folder, defines T in it and waits for the sync context to start, and only then gets the sync
 * table. SelectAll reads only local rows. SelectWhere first starts a pull for the same query,
 * gives it up to 50 ms, and then reads the local store. Pull and push failures are logged and
 * never thrown, and Dispose releases the client.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.MobileServices.Sync;

namespace ZENVEFEN.Capataz.Comunicacion.Mob.Android
{
	public class AzureSyncClass<T> : IDisposable
		where T : new()
	{
		public string TableName { get; private set; }
		private CapatazMobileService _czMobService;
		private IMobileServiceSyncTable<T> _tablaSync;
		private static string _dbFolder = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Personal );
		private static string _pathToDatabase = Path.Combine(_dbFolder, "CapatazMobile.db");

		private static string GenTagLog()
		{
			// Frame 1 is the caller of this helper, so the log tag names the class that declared
			// the calling method, for example "### AzureSyncClass`1" for this generic class.
			return "### " + new StackFrame(1).GetMethod().DeclaringType.Name;
		}

		#region Select a List
		public async Task<List<T>> SelectAll()
		{
			// No pull happens here, so the list holds only what earlier pulls or local writes left
			// in the store.
			var listData = await _tablaSync.ToListAsync( );
			// Log para debug *******************************************************
			global::Android.Util.Log.Debug( GenTagLog() , string.Format( "===== SelectAll Count{0}={1}" , TableName , listData.Count ) );

			listData.ForEach( x => global::Android.Util.Log.Debug( GenTagLog() , string.Format( "===== {0}" , x ) ) );
			// Log para debug *******************************************************

			return listData;
		}

		public async Task<List<T>> SelectWhere(Expression<Func<T,bool>> where)
		{
			// The query is only built here; SelectWhereQuery uses the same object for both the
			// server pull and the local read.
			var queryResult = _tablaSync.Where( where );
			return await SelectWhereQuery( queryResult );
		}

		public async Task<List<T>> SelectWhere( Expression<Func<T , bool>> where , int takeRecords )
		{
			// Since the same query feeds the pull, Take limits both the rows pulled and the rows
			// returned.
			var queryResult = _tablaSync.Where( where ).Take(takeRecords);
			return await SelectWhereQuery( queryResult );
		}

		private async Task<List<T>> SelectWhereQuery( IMobileServiceTableQuery<T> query )
		{
			var sw = new Stopwatch(); sw.Start( );

			// Lanza el Pull del query no esperar la respuesta
			var pullTask = PullAsincronico( _tablaSync , query );
			// The calling thread blocks for at most 50 ms and the result of Wait is ignored. If
			// the pull is still running, the local read below goes ahead without those rows, and
			// they show up only on a later call.
			pullTask.Wait(50); // espera 50 milisegundos de respuesta para tratar de abortar si la tabla en el server está vacia

			// No del resultado del grid
			var listData = await query.ToListAsync( );
			// Log para debug *******************************************************
			sw.Stop();
			// Each row is logged through its ToString before the count and elapsed seconds.
			listData.ForEach( x => global::Android.Util.Log.Debug( GenTagLog() , string.Format( "===== {0}" , x ) ) );
			global::Android.Util.Log.Debug( GenTagLog() , string.Format( "===== SelectWhere Count{0}={1} en {2} Seg" , TableName , listData.Count, sw.Elapsed.TotalSeconds ) );
			// Log para debug *******************************************************

			return listData;
		}
		#endregion

		public AzureSyncClass()
		{
			_czMobService = new CapatazMobileService();

			// This must run before GetSyncTable so that T is defined and the sync context is
			// initialized before the table is bound to it.
			InitLocalStore();

			_tablaSync = _czMobService.GetSyncTable<T>();
			TableName = _tablaSync.TableName;
		}

		private void InitLocalStore()
		{
			// Azure++ code for Xamarin
			CurrentPlatform.Init( );

			// ######## DEBUG ######## 
			global::Android.Util.Log.Debug( GenTagLog( ) , string.Format( "===== DB AzureSync={0}" , _pathToDatabase ) );

			// Create the database if it doesn't exist.
			if ( !File.Exists( _pathToDatabase ) )
			{
				// Dispose closes the handle from File.Create so the file is not left open before
				// the SQLite store uses it.
				File.Create( _pathToDatabase ).Dispose( );
			}

			var store = new MobileServiceSQLiteStore( _pathToDatabase );
			// Only T is defined in this store instance, so the sync context created by this
			// constructor knows only this table.
			store.DefineTable<T>( );

			// Initialize the sync context
			var task = _czMobService.SyncContext.InitializeAsync( store );
			// This blocks the constructor until the store is ready, and any failure comes out here
			// wrapped in an AggregateException.
			task.Wait();

			global::Android.Util.Log.Debug( GenTagLog( ) , "===== FIN - SyncContext.InitializeAsync =====" );
		}

		#region Pull y Push - only for Azure SQLite Sync.
		private static async Task PullAsincronico( IMobileServiceSyncTable<T> tablaSync , IMobileServiceTableQuery<T> tableQuery , string sufijoIdQuery = null )
		{
			// SelectWhereQuery passes no suffix, so its pulls use a null id and are not tracked
			// for incremental sync.
			string queryId = string.IsNullOrEmpty(sufijoIdQuery) ? null : tablaSync.TableName + sufijoIdQuery;
			if (!string.IsNullOrWhiteSpace(queryId))
			{
				// Table name plus suffix is cut to its first 50 characters, so a 10-character name
				// with a 45-character suffix keeps just 50.
				queryId = queryId.Length > 50 ? queryId.Substring(0, 50) : queryId; // el queryId no puede ser mayor de 64 caracteres
			}
			// This is only a log label, for example "ObrasWhere" when there is no query id.
			string textoSync = queryId ?? (tablaSync.TableName + "Where");

			// The exception is caught and logged here, so the task still ends normally and the
			// caller goes on to read local data.
			try
			{
				var sw = new Stopwatch(); sw.Start(); // DEBUG
				await tablaSync.PullAsync(queryId, tableQuery);
				// DEBUG *******************************************************
				sw.Stop();
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "===== PULL {0} en {1} Seg =====" , textoSync , sw.Elapsed.TotalSeconds ) );
				// DEBUG *******************************************************
			}
			catch (Java.Net.MalformedURLException)
			{
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "PULL {0} => {1}" , textoSync , "There was an error creating the Mobile Service. Verify the URL" ) );
			}
			catch (Java.Net.ConnectException)
			{
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "PULL {0} => {1}" , textoSync , "La conexión no se pudo establecer al Host Remoto y puerto especificado" ) );
			}
			catch (Exception ex)
			{
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "PULL {0} => {1}" , textoSync , ex.Message ) );
			}
		}

		private async Task PushAsincronico()
		{
			// PushAsync acts on the whole sync context, so every pending local change is pushed,
			// not only this table's. TableName is used only in the log text.
			try
			{
				var sw = new Stopwatch(); sw.Start(); // DEBUG
				// DEBUG *******************************************************

				await _czMobService.SyncContext.PushAsync();

				// DEBUG *******************************************************
				sw.Stop();
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "===== PUSH {0} en {1} Seg =====" , TableName , sw.Elapsed.TotalSeconds ) );
				// DEBUG *******************************************************
			}
			catch (Java.Net.MalformedURLException)
			{
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "PUSH {0} => {1}" , TableName , "There was an error creating the Mobile Service. Verify the URL" ) );
			}
			catch (Java.Net.ConnectException)
			{
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "PUSH {0} => {1}" , TableName , "La conexión no se pudo establecer al Host Remoto y puerto especificado" ) );
			}
			catch (Exception ex)
			{
				global::Android.Util.Log.Debug( GenTagLog() , string.Format( "PUSH {0} => {1}" , TableName , ex.Message ) );
			}
		}
		#endregion

		public void Dispose()
		{
			// Setting the field to null after disposing makes a second Dispose call do nothing.
			if (_czMobService != null)
			{
				_czMobService.Dispose();
				_czMobService = null;
			}
		}
	} // end class AzureSyncClass
}
