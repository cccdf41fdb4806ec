/*
 * Holds the live HUD metrics for the quantum space in QuantumSpaceId and refreshes them through a
 * system request sent over the inherited Channel. Load runs a single fetch.
 * sampleFetchTimer_TickAsync copies the response into scalar properties and seven four-slot chart
 * arrays. A flag stops a new fetch from starting while one is in flight. Pinged2 and GotPinged let
 * a caller poll whether a fresh sample arrived since its last check.
 */
using System;
using System.Threading.Tasks;

using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Monitoring.QuantumSpace.GetHUD;

using static Welbelio.Glow.Base.Blaze.ViewModels.Helpers;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class QuantumSpaceHUDViewModel : ViewModelBase
{
    public long QuantumSpaceId;

    /// <summary>
    /// Set while a fetch is in flight; a tick arriving meanwhile returns at once rather than
    /// waiting or queuing.
    /// </summary>
    private volatile bool _fetchingSample;

    /// <summary>
    /// Set only when a sample with a new timestamp is applied, and cleared by GotPinged.
    /// </summary>
    internal bool Pinged2;

    /// <summary>
    /// Only a negative Health reads "Disabled". For example, 0.5 passes the 0.25 test, fails it,
    /// and reaches "Medium Health", while 0 gives "Unhealthy".
    /// </summary>
    public string HealthTooltip =>
      Health < 0 ? "Disabled" :
      Health <= 0.25f ? "Unhealthy" :
      Health <= 0.75f ? "Medium Health" : "Healthy";

    public float CPU { get; set; } = 0;
    public string CPUTooltip =>
      $"CPU Usage : {CPU}%";

    public uint MemoryMB { get; set; } = 0;
    public float MemoryFactor { get; set; }
    public string MemoryFactorLabel { get; set; }
    /// <summary>
    /// The factor and label come from MemoryValueFactorizer on each fetch; the product is printed
    /// with at most two decimals in invariant culture.
    /// </summary>
    public string MemoryStr => $"{(MemoryMB * MemoryFactor).ToStringInvariant("0.##")} {MemoryFactorLabel}";

    public uint MemoryTotalMB { get; set; } = 0;
    public float MemoryTotalFactor { get; set; }
    public string MemoryTotalFactorLabel { get; set; }
    public string MemoryTotalStr => $"{(MemoryTotalMB * MemoryTotalFactor).ToStringInvariant("0.##")} {MemoryTotalFactorLabel}";

    public ulong Requests { get; set; } = 0;
    public ulong ConnectedClients { get; set; } = 0;
    public ulong NetworkTx { get; set; } = 0;
    public ulong NetworkRx { get; set; } = 0;
    public float NetworkFactor { get; set; }
    public string NetworkFactorLabel { get; set; }
    /// <summary>
    /// Shows received before sent, both truncated to whole numbers, using one factor picked from
    /// the larger of the two.
    /// </summary>
    public string NetworkStr => $"{(int)(NetworkRx * NetworkFactor)} {NetworkFactorLabel} / {(int)(NetworkTx * NetworkFactor)} {NetworkFactorLabel}";

    public DateTime LastMetricsTimestamp { get; set; } = DateTime.MinValue;

    public bool IsEnabled { get; set; } = true;
    public float Health { get; set; } = 1f;
    /// <summary>
    /// In each chart array, slots 0 to 2 hold the series. In the duration and status-code arrays,
    /// slot 3 is 1 only when those three sum to zero. In count_data, slot 3 holds the incident
    /// count.
    /// </summary>
    public readonly double[] count_data = new double[4];
    public readonly double[] reqDur_data = new double[4];
    public readonly double[] dbDur_data = new double[4];
    public readonly double[] log_data = new double[4];
    /// <summary>
    /// Weighted copies scale warnings by 2 and errors by 5; the status-code version scales 4xx and
    /// 5xx the same way.
    /// </summary>
    public readonly double[] log_weightedData = new double[4];
    public readonly double[] statusCodes_data = new double[4];
    public readonly double[] statusCodes_weightedData = new double[4];

    public QuantumSpaceHUDViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    { }

    public async Task Load()
    {
      try
      {
        await sampleFetchTimer_TickAsync();
      }
      catch (Exception ex)
      {
        ex.Assert();
      }
    }

    public async Task sampleFetchTimer_TickAsync()
    {
      if (_fetchingSample)
        return;
      try
      {
        _fetchingSample = true;
        var resp = await Channel.SendSystemRequestAsync<Response>(
          new Request
          {
            QuantumSpace = QuantumSpaceId,
          });
        // A null or failed response leaves every previous value untouched.
        if (resp == null || !resp.IsSuccess)
          return;

        // A disabled space zeroes all metrics and puts 1 in slot 3 of the filler arrays. It leaves
        // the timestamp and Pinged2 unchanged.
        if (resp.IsDisabled)
        {
          IsEnabled = false;
          Health = 0;
          CPU = 0;
          MemoryMB = 0;
          MemoryTotalMB = 0;
          Requests = 0;
          ConnectedClients = 0;
          NetworkRx = 0;
          NetworkTx = 0;
          count_data[0] = 0;
          count_data[1] = 0;
          count_data[2] = 0;
          count_data[3] = 0;
          log_data[0] = 0;
          log_data[1] = 0;
          log_data[2] = 0;
          log_weightedData[0] = 0;
          log_weightedData[1] = 0;
          log_weightedData[2] = 0;
          log_weightedData[3] = 1;
          statusCodes_data[0] = 0;
          statusCodes_data[1] = 0;
          statusCodes_data[2] = 0;
          statusCodes_data[3] = 1;
          statusCodes_weightedData[0] = 0;
          statusCodes_weightedData[1] = 0;
          statusCodes_weightedData[2] = 0;
          statusCodes_weightedData[3] = 1;
          reqDur_data[0] = 0;
          reqDur_data[1] = 0;
          reqDur_data[2] = 0;
          reqDur_data[3] = 1;
          dbDur_data[0] = 0;
          dbDur_data[1] = 0;
          dbDur_data[2] = 0;
          dbDur_data[3] = 1;
          return;
        }

        // The same timestamp means the sample was already applied, so nothing changes and Pinged2
        // stays as it was.
        if (LastMetricsTimestamp == resp.Timestamp)
          return;
        LastMetricsTimestamp = resp.Timestamp;

        (MemoryFactor, MemoryFactorLabel) = MemoryValueFactorizer(resp.MemoryUsed_MB.P100);
        (MemoryTotalFactor, MemoryTotalFactorLabel) = MemoryValueFactorizer(resp.MemoryUsedTotal_MB);
        (NetworkFactor, NetworkFactorLabel) = NetworkValueFactorizer(Math.Max(resp.NetworkRx, resp.NetworkTx));

        Pinged2 = true;
        // The disabled case returned earlier, so this is always true here.
        IsEnabled = !resp.IsDisabled;
        Health = resp.Health.P0;
        // The usage fraction is scaled to a percent, clamped into 1..100, then truncated. For
        // example, 0.456 gives 45.6 and then 45, while 0.003 gives 0.3, which is raised to 1.
        CPU = (int)(resp.CPU_Usage.P100 * 100).Clamp(1, 100);
        MemoryMB = resp.MemoryUsed_MB.P100;
        MemoryTotalMB = resp.MemoryUsedTotal_MB;
        Requests = resp.RequestCount;
        ConnectedClients = resp.ConnectedClients;
        NetworkRx = resp.NetworkRx;
        NetworkTx = resp.NetworkTx;
        count_data[0] = resp.PrismCount;
        count_data[1] = resp.FireflyCount;
        count_data[2] = resp.ServiceCount;
        count_data[3] = resp.IncidentsCount;
        log_data[0] = resp.Logs_Information;
        log_data[1] = resp.Logs_Warnings;
        log_data[2] = resp.Logs_Errors;
        log_weightedData[0] = resp.Logs_Information;
        log_weightedData[1] = resp.Logs_Warnings * 2;
        log_weightedData[2] = resp.Logs_Errors * 5;
        statusCodes_data[0] = resp.ResponseStatusCodes_2xx;
        statusCodes_data[1] = resp.ResponseStatusCodes_4xx;
        statusCodes_data[2] = resp.ResponseStatusCodes_5xx;
        // For example, 2xx=0, 4xx=0 and 5xx=0 sum to 0, so slot 3 becomes 1.
        statusCodes_data[3] = statusCodes_data[0] + statusCodes_data[1] + statusCodes_data[2] == 0 ? 1 : 0;
        statusCodes_weightedData[0] = resp.ResponseStatusCodes_2xx;
        statusCodes_weightedData[1] = resp.ResponseStatusCodes_4xx * 2;
        statusCodes_weightedData[2] = resp.ResponseStatusCodes_5xx * 5;
        statusCodes_weightedData[3] = statusCodes_weightedData[0] + statusCodes_weightedData[1] + statusCodes_weightedData[2] == 0 ? 1 : 0;
        reqDur_data[0] = resp.RequestDuration.P75;
        reqDur_data[1] = resp.RequestDuration.P95;
        reqDur_data[2] = resp.RequestDuration.P100;
        reqDur_data[3] = reqDur_data[0] + reqDur_data[1] + reqDur_data[2] == 0 ? 1 : 0;
        dbDur_data[0] = resp.DBQueryDuration.P75;
        dbDur_data[1] = resp.DBQueryDuration.P95;
        dbDur_data[2] = resp.DBQueryDuration.P100;
        dbDur_data[3] = dbDur_data[0] + dbDur_data[1] + dbDur_data[2] == 0 ? 1 : 0;
      }
      catch (Exception ex)
      {
        ex.Assert();
      }
      finally
      {
        // Runs on every early return and exception, so later ticks are never locked out.
        _fetchingSample = false;
      }
    }

    /// <summary>
    /// Read-and-clear: it returns true at most once per applied sample.
    /// </summary>
    public bool GotPinged()
    {
      var ret = Pinged2;
      Pinged2 = false;
      return ret;
    }
  }
