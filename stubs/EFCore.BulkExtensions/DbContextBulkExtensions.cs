// Stand-in for the EFCore.BulkExtensions package (not served by NuGet here). Only the members the
// tree calls. BulkInsertAsync inserts through EF Core's own AddRange/SaveChanges in batches of
// BatchSize, so generated ids are written back into the objects (as SetOutputIdentity asks); the
// rows are then detached, as a bulk insert leaves them untracked.
using Microsoft.EntityFrameworkCore;

namespace EFCore.BulkExtensions;

public class BulkConfig
{
    /// <summary>Rows per SaveChanges round.</summary>
    public int BatchSize { get; set; } = 2000;
    /// <summary>Command timeout in seconds; null keeps the context's.</summary>
    public int? BulkCopyTimeout { get; set; }
    public bool SetOutputIdentity { get; set; }
    public bool PreserveInsertOrder { get; set; } = true;
    public bool UseTempDB { get; set; }
}

public static class DbContextBulkExtensions
{
    /// <summary>
    /// Inserts <paramref name="entities"/>; <paramref name="type"/> names the entity's CLR type when
    /// it differs from T. <paramref name="progress"/> gets the fraction done (0..1) after each batch.
    /// </summary>
    public static async Task BulkInsertAsync<T>(this DbContext context, IEnumerable<T> entities, BulkConfig? bulkConfig = null, Action<decimal>? progress = null, Type? type = null, CancellationToken cancellationToken = default) where T : class
    {
        var list = entities as IList<T> ?? entities?.ToList();
        if (list == null || list.Count == 0)
            return;
        var batchSize = bulkConfig?.BatchSize > 0 ? bulkConfig.BatchSize : list.Count;
        var oldTimeout = context.Database.GetCommandTimeout();
        if (bulkConfig?.BulkCopyTimeout != null)
            context.Database.SetCommandTimeout(bulkConfig.BulkCopyTimeout);
        var autoDetect = context.ChangeTracker.AutoDetectChangesEnabled;
        context.ChangeTracker.AutoDetectChangesEnabled = false;
        try
        {
            for (int i = 0; i < list.Count; i += batchSize)
            {
                var batch = list.Skip(i).Take(batchSize).ToList();
                // AddRange(object) finds the entity type from each object's runtime type, which
                // also covers a derived or shared type given through 'type'.
                context.AddRange(batch.Cast<object>());
                await context.SaveChangesAsync(cancellationToken);
                foreach (var e in batch)
                    context.Entry(e).State = EntityState.Detached;
                progress?.Invoke(Math.Min(1m, (decimal)(i + batch.Count) / list.Count));
            }
        }
        finally
        {
            context.ChangeTracker.AutoDetectChangesEnabled = autoDetect;
            if (bulkConfig?.BulkCopyTimeout != null)
                context.Database.SetCommandTimeout(oldTimeout);
        }
    }
}
