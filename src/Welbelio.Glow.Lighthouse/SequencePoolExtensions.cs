using System.Reflection;
using MessagePack;

namespace Welbelio.Glow.Lighthouse;

/// <summary>
/// MessagePack 2.x SequencePool has no public Clear. This drops the pooled sequences (under the
/// same lock Rent/Return take on the pool stack) so the GC can take their buffers.
/// </summary>
internal static class SequencePoolExtensions
{
    private static readonly FieldInfo? poolField = typeof(SequencePool).GetField("pool", BindingFlags.Instance | BindingFlags.NonPublic);

    public static void Clear(this SequencePool sequencePool)
    {
        var pool = poolField?.GetValue(sequencePool);
        if (pool is null)
            return;

        lock (pool)
        {
            pool.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(pool, null);
        }
    }
}
