/*
 * Base for managers that read one entity type through an AzureSyncClass created in the
 * constructor; each read waits on the query's Result, and Dispose releases that sync object.
 */
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using ZENVEFEN.Capataz.Comunicacion.Mob.Android;

namespace ZENVEFEN.Capataz.Negocio.Mob
{
	public abstract class GestorClass<T> : IDisposable where T : new()
	{
		protected readonly AzureSyncClass<T> azureSync = null;

		public GestorClass ()
		{
			this.azureSync = new AzureSyncClass<T> ();
		}

		public IEnumerable<T> GetAll ()
		{
			// Reading Result blocks the calling thread until the query task finishes.
			return this.azureSync.SelectAll ().Result;
		}

		public IEnumerable<T> GetWhere (Expression<Func<T, bool>> where)
		{
			return this.azureSync.SelectWhere (where).Result;
		}

		public IEnumerable<T> GetWhere (Expression<Func<T, bool>> where, int takeRecords)
		{
			return this.azureSync.SelectWhere (where, takeRecords).Result;
		}

		public void Dispose ()
		{
			if (this.azureSync != null) {
				this.azureSync.Dispose ();
			}
		}
	}
}
