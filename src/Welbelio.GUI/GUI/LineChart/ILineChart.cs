using System.ComponentModel;

namespace Welbelio.GUI.LineChart;

// The interface implemented by a line chart control to receive data
[EditorBrowsable(EditorBrowsableState.Never)]
public interface ILineChart
{
    // Adds multiple entries to the chart
    void AddRange(IEnumerable<(object dataPoint, (float value, object dataPoint)[] Values)> entries);

    // Adds a single entry to the chart
    void Add(object xvalue, params (float value, object dataPoint)[] values);

    /// <summary>
    /// Removes every entry already added to the chart. AddDataPointCommand.Clear forwards here to
    /// each owner whose weak reference still holds a live chart.
    /// </summary>
    void Clear();
}
