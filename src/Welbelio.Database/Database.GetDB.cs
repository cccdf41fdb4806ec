using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Welbelio;

// The part of Database<TDatabase> that creates the contexts and runs transactions; Database.cs
// holds the rest.
public partial class Database<TDatabase>
{
	/// <summary>
	/// Creates a new context through the constructor chosen in createInstanciator. While
	/// MustGetDBWithLock is set, creation waits for whoever holds the lock on this instance (for
	/// example while the database file is being deleted and restored).
	/// </summary>
	public new TDatabase GetDB()
	{
		if (MustGetDBWithLock)
		{
			lock (this)
				return createDB();
		}
		return createDB();
	}

	private TDatabase createDB()
		=> (TDatabase)(instanciator1 != null
			? instanciator1(ProviderName, ConnectionString)
			: instanciator2(ConnectionString));

	/// <summary>
	/// Runs exec on a new context inside one transaction, saves the changes and commits. Any
	/// exception rolls the transaction back and is returned in the result instead of thrown; on
	/// success the result holds the number of rows written.
	/// </summary>
	public async ValueTask<DatabaseResult<int>> ExecuteTransactionAsync(Func<TDatabase, Task> exec)
	{
		try
		{
			await using var db = GetDB();
			await using var transaction = await db.Database.BeginTransactionAsync();
			await exec(db);
			var written = await db.SaveChangesAsync();
			await transaction.CommitAsync();
			return new DatabaseResult<int>(written);
		}
		catch (Exception ex)
		{
			return new DatabaseResult<int>(ex);
		}
	}
}

/// <summary>
/// Either a value or the exception that kept it from being produced.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct DatabaseResult<T>
{
	public readonly T Value;
	public readonly Exception Exception;

	public DatabaseResult(T value)
	{
		Value = value;
		Exception = null;
	}

	public DatabaseResult(Exception exception)
	{
		Value = default;
		Exception = exception;
	}

	public bool TryGetValue(out T value)
	{
		value = Value;
		return Exception == null;
	}
}
