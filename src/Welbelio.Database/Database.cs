/*
 * Wraps an Entity Framework Core context type so callers can open short-lived contexts, run work
 * against them and have them disposed. The constructors store the provider name, connection string
 * and context type, then build a factory. The factory takes two string arguments when a provider
 * name is given and one otherwise. Queries, cached queries, migration and insert-or-update all
 * obtain their context through GetDB.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Tools;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class Database
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum DatabaseEngines
	{
		MySql,
		SQLite,
		MSSQL,
		PostgreSQL,
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class ProviderNames
	{
		public const string MySql = "MySql";
		public const string Sqlite = "Sqlite";
		public const string MSSQL = "MSSQL";
		public const string PostgreSQL = "PostgreSQL";
	}

	public readonly Type DatabaseType;
	public readonly string ProviderName;
	public readonly string ConnectionString;

	public bool MustGetDBWithLock;

	public DatabaseEngines DatabaseEngine { get; set; }

	public Database (string providerName, string connectionString, Type databaseType)
	{
		ProviderName = providerName;
		// Only the provider name may be null; the constructors that omit it pass null, which
		// selects the one-argument factory.
		ConnectionString = connectionString ?? throw new ArgumentNullException(nameof(connectionString));
		DatabaseType = databaseType ?? throw new ArgumentNullException(nameof(databaseType));

		createInstanciator();
	}

	protected abstract void createInstanciator ();

	public async Task Migrate ()
	{
		try
		{
			// The context is disposed when the block ends, whether migration succeeds or throws.
			await using var db = _GetDB();
			await db.GetService<IMigrator>().MigrateAsync().ConfigureAwait(false);
			await db.SaveChangesAsync().ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			// Failures are reported and then rethrown, so callers still see the exception.
			DebugEx.Assert(ex, "DB Migration failed");
			Console.WriteLine("DB Migration failed (" + ex.Message + ")");
			throw;
		}
	}

	public DbContext GetDB ()
	{
		return _GetDB();
	}
	protected abstract DbContext _GetDB ();

	/// <summary>
	/// Strips every ServerVersion entry out of the connection string and returns the first one's
	/// trimmed value. For example, "Server=a; ServerVersion=X ;Database=b" becomes
	/// "Server=a;Database=b" and returns "X".
	/// </summary>
	public static string TryGetMySqlServerVersion(ref string connectionString)
	{
		try
		{
			if (connectionString == null)
				return null;

			var elements = connectionString.Split(";", StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim());

			// The string is rewritten even when it has no ServerVersion entry, because entries are
			// trimmed and rejoined without empty parts.
			connectionString = string.Join(";", elements.WhereNotNullOrWhitespace().Where(s => !s.StartsWith("ServerVersion=", false)));

			var serverVersionString = elements.FirstOrDefault(s => s.StartsWith("ServerVersion=", false));

			if (serverVersionString == null || serverVersionString.Length < "ServerVersion=".Length)
				return null;

			return serverVersionString?.Substring("ServerVersion=".Length)?.TrimOrNull();
		}
		catch (Exception ex)
		{
			DebugEx.Assert(ex, "Could not parse 'ServerVersion' from connection string");
			// An exception yields null; the connection string may then still hold its entry.
			return null;
		}
	}
}

[EditorBrowsable(EditorBrowsableState.Never)]
public partial class Database<TDatabase> : Database
	where TDatabase:DbContext
{
    public const int MaxNumberOfAttempts = 10;
	public const int NumberOfResponseMaxFunctions = 20;

	private Func<string, string, object> instanciator1;
	private Func<string, object> instanciator2;

	protected LamdaResultCache cache = new();

	public Database (string connectionString) : base(null, connectionString, typeof(TDatabase)) {}
	public Database(string connectionString, Type DatabaseType) : base (null, connectionString, DatabaseType) { }
	public Database(string providerName, string connectionString) : base(providerName, connectionString, typeof (TDatabase)) {}
	public Database(string providerName, string connectionString, Type DatabaseType) : base (providerName, connectionString, DatabaseType) {}

	protected override void createInstanciator()
	{
		// Whether ProviderName is null decides which factory is built and which arguments contexts
		// will later be created with.
		if (ProviderName != null)
			instanciator1 = InstanceFactory<string, string>.InstanceCreator(DatabaseType);
		else
			instanciator2 = InstanceFactory<string>.InstanceCreator(DatabaseType);
	}

	protected override DbContext _GetDB()
	{
		return GetDB();
	}

	public TDatabase GetDB_NoTracking()
	{
		var db = GetDB();
		// Automatic change detection is switched off on this context only.
		db.ChangeTracker.AutoDetectChangesEnabled = false;
		return db;
	}

	#region ExecuteQueryCachedAsync

	/// <summary>
	/// Runs exec on the caller's context and leaves disposal to the caller.
	/// </summary>
	public ValueTask<T> ExecuteQueryCachedAsync<TKey, T>(TKey cacheKey, TimespanEx CacheTimeout, TDatabase db, Func<TDatabase, Task<T>> exec, AsyncRef<LamdaResultCache.ICacheInvalidator> Invalidator = null)
		=> cache.ExecuteCachedAsync(cacheKey, CacheTimeout, exec, _ => exec.Invoke(db), Invalidator);

	/// <summary>
	/// Each cache miss runs through ExecuteQueryAsync and gets its own context, which is disposed
	/// afterwards.
	/// </summary>
	public ValueTask<T> ExecuteQueryCachedAsync<TKey, T>(TKey cacheKey, TimespanEx CacheTimeout, Func<TDatabase, Task<T>> exec, AsyncRef<LamdaResultCache.ICacheInvalidator> Invalidator = null)
		=> cache.ExecuteCachedAsync(cacheKey, CacheTimeout, exec, this.ExecuteQueryAsync, Invalidator);

	#endregion

	#region ExecuteQueryAsync

	// An async lambda fits both the Task and the ValueTask overload; the Task one is taken.
	[System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	public async ValueTask<T> ExecuteQueryAsync<T>(Func<TDatabase, Task<T>> exec)
	{
		// The finally block disposes the context even when exec throws. The other
		// ExecuteQueryAsync overloads follow the same pattern.
		TDatabase DB = GetDB();
		try {
			return await exec(DB);
		} finally {
			if (DB != null)
				await DB.DisposeAsync();
		}
	}

	public async ValueTask<T> ExecuteQueryAsync<T>(Func<TDatabase, ValueTask<T>> exec)
	{
		TDatabase DB = GetDB();
		try {
			return await exec(DB);
		} finally {
			if (DB != null)
				await DB.DisposeAsync();
		}
	}

	[System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
	public async ValueTask ExecuteQueryAsync (Func<TDatabase, Task> exec)
	{
		TDatabase DB = GetDB();
		try
		{
			await exec(DB);
		}
		finally
		{
			if (DB != null)
				await DB.DisposeAsync();
		}
	}

	public async ValueTask ExecuteQueryAsync (Func<TDatabase, ValueTask> exec)
	{
		TDatabase DB = GetDB();
		try
		{
			await exec(DB);
		}
		finally
		{
			if (DB != null)
				await DB.DisposeAsync();
		}
	}

	#endregion

	#region InsertOrUpdateAsync

	public async Task InsertOrUpdateAsync<TEntity>(TEntity entity) where TEntity: class
	{
		await using (var db = GetDB())
		{
			// Unchanged and Deleted entries fall through the switch, so nothing is saved for them.
			switch (db.Entry(entity).State)
			{
				case EntityState.Detached:
				case EntityState.Added:
					bool insertFailed = false;
					try
					{
						await db.AddAsync(entity);
						await db.SaveChangesAsync();
					}
					catch
					{
						// Any failure of the insert, not only a duplicate key, leads to the update
						// attempt below.
						insertFailed = true;
					}

					if (insertFailed)
					{
						// A new context is used because the first one still tracks the entity as
						// Added and would retry the insert.
						await using (var updateDb = GetDB())
						{
							updateDb.Update(entity);
							await updateDb.SaveChangesAsync();
						}
					}
					break;

				case EntityState.Modified:
					db.Update(entity);
					await db.SaveChangesAsync();
					break;
			}
		}
	}

	#endregion
}
