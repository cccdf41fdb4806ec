using System.ComponentModel;

namespace Welbelio.GUI.LineChart;

// Command to add entries into the Chart
[EditorBrowsable(EditorBrowsableState.Never)]
public class AddDataPointCommand : IDisposable
{
    // a Callback for the new Owner to get all data that was added before it had an owner
    public Action<ILineChart> FlushToNewOwner;

    // all owners of this command
    public readonly WeakHashSetTS<ILineChart> Owners = new();

    // Adds a single Entry to the chart
    public void Add(object xvalue, params (float yvalue, object data)[] values) => Owners.ForEach(o => o?.Target?.Add(xvalue, values));

    // Adds multiple entries to the chart
    public void AddRange(IEnumerable<(object xvalue, (float yvalue, object data)[] values)> entries) => Owners.ForEach(o => o?.Target?.AddRange(entries));

    // Clears the chart
    public void Clear() => Owners.ForEach(o => o?.Target?.Clear());

    // flushes again to all owners, used when operating while offline and a new Owner subscribed to this command.
    public void FlushAllOwners() => Owners.ForEach(o => FlushToNewOwner?.Invoke(o?.Target));

    /// <summary>
    /// Disposing empties the owner set through ClearAndDispose, so any later Add, AddRange, Clear
    /// or flush call on this command reaches no chart. FlushToNewOwner may receive a null chart
    /// when a weak reference has already been collected.
    /// </summary>
    public void Dispose() => Owners.ClearAndDispose();
}
