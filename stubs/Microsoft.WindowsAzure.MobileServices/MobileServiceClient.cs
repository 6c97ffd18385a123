// Stand-in for Microsoft.WindowsAzure.MobileServices (the Azure Mobile Services client, its offline sync
// table and its SQLite store) and the mobile-service backend: a pull reads GET URL/tables/NAME, a JSON
// array of rows, and writes the rows that match the query into the local table, kept through sqlite-net-pcl.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Newtonsoft.Json;
using SQLite;

namespace Microsoft.WindowsAzure.MobileServices
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DataTableAttribute : Attribute
	{
		public DataTableAttribute(string name) { Name = name; }
		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class UpdatedAtAttribute : Attribute { }

	public static class CurrentPlatform
	{
		public static void Init() { }
	}

	public class MobileServiceClient : IDisposable
	{
		static readonly HttpClient http = new HttpClient();

		/// <summary>
		/// This stub ignores the application key, whereas the Mobile Services client sends it with
		/// each request.
		/// </summary>
		public MobileServiceClient(string applicationUrl, string applicationKey)
		{
			ApplicationUri = new Uri(applicationUrl);
		}

		public Uri ApplicationUri { get; }
		public IMobileServiceSyncContext SyncContext { get; } = new MobileServiceSyncContext();

		public IMobileServiceSyncTable<T> GetSyncTable<T>() where T : new() => new MobileServiceSyncTable<T>(this);

		internal Task<string> GetTableAsync(string tableName) => http.GetStringAsync(new Uri(ApplicationUri, "tables/" + tableName));

		public void Dispose() { }
	}

	public interface IMobileServiceTableQuery<T>
	{
		IMobileServiceTableQuery<T> Take(int count);
		Task<List<T>> ToListAsync();
	}

	class MobileServiceTableQuery<T> : IMobileServiceTableQuery<T> where T : new()
	{
		readonly string database;

		public MobileServiceTableQuery(string database, Expression<Func<T, bool>> predicate, int? count)
		{
			this.database = database;
			Predicate = predicate;
			Count = count;
		}

		public Expression<Func<T, bool>> Predicate { get; }
		public int? Count { get; }

		public IMobileServiceTableQuery<T> Take(int count) => new MobileServiceTableQuery<T>(database, Predicate, count);

		public IEnumerable<T> Apply(IEnumerable<T> rows)
		{
			var matching = Predicate == null ? rows : rows.Where(Predicate.Compile());
			return Count.HasValue ? matching.Take(Count.Value) : matching;
		}

		public Task<List<T>> ToListAsync()
		{
			using (var conn = new SQLiteConnection(database))
			{
				var query = conn.Table<T>();
				if (Predicate != null)
					query = query.Where(Predicate);
				if (Count.HasValue)
					query = query.Take(Count.Value);
				return Task.FromResult(query.ToList());
			}
		}
	}
}

namespace Microsoft.WindowsAzure.MobileServices.Sync
{
	public interface IMobileServiceSyncContext
	{
		Task InitializeAsync(MobileServiceSQLiteStore store);
		Task PushAsync();
	}

	class MobileServiceSyncContext : IMobileServiceSyncContext
	{
		public MobileServiceSQLiteStore Store { get; private set; }

		public Task InitializeAsync(MobileServiceSQLiteStore store)
		{
			Store = store;
			return Task.CompletedTask;
		}

		// Nothing is written through the sync tables, so no operation waits to be pushed.
		public Task PushAsync() => Task.CompletedTask;
	}

	public interface IMobileServiceSyncTable<T>
	{
		string TableName { get; }
		Task<List<T>> ToListAsync();
		IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate);
		Task PullAsync(string queryId, IMobileServiceTableQuery<T> query);
	}

	class MobileServiceSyncTable<T> : IMobileServiceSyncTable<T> where T : new()
	{
		readonly MobileServiceClient client;
		readonly string database;

		public MobileServiceSyncTable(MobileServiceClient client)
		{
			this.client = client;
			database = ((MobileServiceSyncContext)client.SyncContext).Store.Path;
			TableName = typeof(T).GetCustomAttribute<DataTableAttribute>()?.Name ?? typeof(T).Name;
		}

		public string TableName { get; }

		public Task<List<T>> ToListAsync() => new MobileServiceTableQuery<T>(database, null, null).ToListAsync();

		public IMobileServiceTableQuery<T> Where(Expression<Func<T, bool>> predicate) => new MobileServiceTableQuery<T>(database, predicate, null);

		/// <summary>
		/// This stub ignores queryId, fetches the whole table on every pull and filters it on the
		/// device, whereas the Mobile Services client sends the query to the server and, given a
		/// queryId, fetches only the rows updated since the last pull.
		/// </summary>
		public async Task PullAsync(string queryId, IMobileServiceTableQuery<T> query)
		{
			var rows = JsonConvert.DeserializeObject<List<T>>(await client.GetTableAsync(TableName));
			var matching = ((MobileServiceTableQuery<T>)query).Apply(rows).ToList();
			using (var conn = new SQLiteConnection(database))
				conn.RunInTransaction(() => matching.ForEach(row => conn.InsertOrReplace(row)));
		}
	}
}

namespace Microsoft.WindowsAzure.MobileServices.SQLiteStore
{
	public class MobileServiceSQLiteStore
	{
		public MobileServiceSQLiteStore(string path) { Path = path; }

		public string Path { get; }

		/// <summary>Creates the local table of T, its Id the primary key.</summary>
		public void DefineTable<T>()
		{
			using (var conn = new SQLiteConnection(Path))
				conn.CreateTable(typeof(T), CreateFlags.ImplicitPK);
		}
	}
}
