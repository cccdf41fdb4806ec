/*
 * Fetches log graph data for one quantum space and service, and keeps it in a fixed array of
 * DataCount DayData slots that are reused across fetches. Load runs one fetch through
 * sampleFetchTimer_TickAsync. That method copies each day's information, warning and error counts
 * into its slot, then fills slot index 0 from a weighted mean of the daily totals. A successful
 * fetch sets Pinged2, which GotPinged reads and clears.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetLogGraph;
using Welbelio.GUI;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class LogsGraphViewModel : ViewModelBase
{
  public const int DataCount = 30;
  /// <summary>
  /// Turns an index into a fraction i/30 for the weight below.
  /// </summary>
  public const float invDataCount = 1 / (float)DataCount;

  public DateTime LastMetricsTimestamp { get; set; } = DateTime.MinValue;
  public DayData[] Data { get; } = new DayData[DataCount];

  public LogsGraphViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
  {
    for (int i = 0; i < DataCount; i++) {
      Data[i] = new DayData();
    }
  }

  public async Task Load()
  {
    try {
      await sampleFetchTimer_TickAsync();
    }
    catch (Exception X) {
      DebugEx.Assert(X);
    }
  }

  public long QuantumSpaceId;
  public string ServiceName;

  private volatile bool _fetchingSample;

  public async Task sampleFetchTimer_TickAsync()
  {
    // Returns at once while an earlier fetch is still running; the finally block clears the flag.
    if (_fetchingSample) return;

    _fetchingSample = true;

    try {
      var req = new Request {
        QuantumSpace = QuantumSpaceId,
        Count = DataCount,
        ServiceName = ServiceName
      };

      var resp = await Channel.SendSystemRequestAsync<Response>(req);
      // On a null or failed response, every slot keeps its earlier values and Pinged2 stays
      // unchanged.
      if (resp is null || !resp.IsSuccess) return;

      for (int i = 0; i < DataCount; i++) {
        var data = Data[i];
        var src = resp.GraphData.TryGetOrDefault(i);
        // Entries with a default timestamp are skipped, so that slot keeps its earlier day's
        // values.
        if (src.Timestamp == default) continue;

        data.Date = DateOnly.FromDateTime(src.Timestamp);
        data.Data[1] = src.Information;
        data.Data[2] = src.Warnings;
        data.Data[3] = src.Errors;
        data.WeightedData[1] = src.Information;
        // In WeightedData, warnings count four times and errors ten times.
        data.WeightedData[2] = src.Warnings * 4;
        data.WeightedData[3] = src.Errors * 10;
      }

      long sum = 0;
      float divisor = 0;
      for (int i = 0; i < DataCount; i++) {
        var data = Data[i];
        // For example, i=15 gives 0.5 here, which goes to Lerp with 1 and 0.5. Since divisor adds
        // up the same weights, avgOthers is a weighted mean of the daily totals.
        float weight = (i * invDataCount).Lerp(1, 0.5f);
        sum += (long)((data.Data[1] + data.Data[2] + data.Data[3]) * weight);
        divisor += weight;
      }
      int avgOthers = (int)(sum / divisor);

      for (int i = 0; i < DataCount; i++) {
        var data = Data[i];
        long otherCounts = (long)(data.Data[1] + data.Data[2] + data.Data[3]);
        // Example: a mean of 100 and a day total of 40 give 60, which then goes through
        // ClampFloor(10).
        long count = (avgOthers - otherCounts).ClampFloor(10);
        data.Data[0] = data.WeightedData[0] = count;
      }
      Pinged2 = true;
    }
    catch (Exception X) {
      DebugEx.Assert(X);
    }
    finally {
      _fetchingSample = false;
    }
  }

  internal bool Pinged2 = false;
  public bool GotPinged()
  {
    bool val = Pinged2;
    Pinged2 = false;
    return val;
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class DayData
  {
    public DateOnly Date { get; set; }

    /// <summary>
    /// Index 0 holds the filler count, 1 information, 2 warnings and 3 errors.
    /// </summary>
    public readonly double[] Data = { 1, 0, 0, 0 };
    public readonly double[] WeightedData = { 1, 0, 0, 0 };
    public int Information => (int)Data[1];
    public int Warnings => (int)Data[2];
    public int Errors => (int)Data[3];
  }
}
