/*
 * Keeps a local, thread-safe copy of the app feature flag values for one quantum space. The values
 * are fetched from the "Lighthouse" service over the system fiber message queue. The constructor
 * runs initValues in the background; it waits 15 seconds, loads the flags once, then starts a
 * periodic worker that polls again. Each poll sends a hash built from the keys and edit dates held
 * locally. Every received flag passes through SetValue, which keeps the flag's string, int and
 * bool forms together.
 */
using Welbelio.Glow.API.Internal.Helpers;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues;
using GetAppFeatureFlagsValues = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues;
using Welbelio.Glow.Prism;
using CommonConstants = Welbelio.Glow.API.Internal.Fiber.Common.Constants;
using EntityBusConstants = Welbelio.Glow.API.Internal.Fiber.EntityBus.Constants;

namespace Welbelio.Glow.Prism.SubSystems;

internal sealed class AppFeatureFlagsService
{
    public long QuantumSpaceId;
    readonly PeriodicWorker updateCheck;
    readonly DictionaryTS<string, AppFeatureFlagInfo> lookup = new(true);

    public AppFeatureFlagsService(long QuantumSpaceId)
    {
        this.QuantumSpaceId = QuantumSpaceId;
        // The worker is started only by initValues, after the first load attempt.
        this.updateCheck = new PeriodicWorker(updateCheckEntry, 10.Seconds(), false, 40.Seconds());
        Task.Run(initValues);
    }

    /// <summary>
    /// The hash covers only each flag's key and edit date, not its value.
    /// </summary>
    public int ComputeHashCode()
    {
        var toHash = lookup.Values.Select(f => new ServiceAppFeatureFlagsHelpers.HashComputeData
        {
            Key = f.Key,
            EditDate = f.EditDate,
        });
        return ServiceAppFeatureFlagsHelpers.ComputeChangeHashcode(toHash);
    }

    sealed class AppFeatureFlagInfo
    {
        public string Key;
        public string? ValueStr;
        public int ValueInt;
        public bool ValueBool;

        public DateTime EditDate;

        /// <summary>
        /// A value that does not parse as an int gives 0. The fallback passed to ParseToBool is
        /// ValueInt != 0.
        /// </summary>
        public void SetValue(string? value)
        {
            lock (this)
            {
                this.ValueStr = value;
                this.ValueInt = value.ParseToInt32(0);
                this.ValueBool = value.ParseToBool(ValueInt != 0);
            }
        }
    }

    /// <summary>
    /// Entries are created with double-checked locking on the service, so concurrent setters share
    /// one info object. A value is applied only when the timestamp differs from the stored
    /// EditDate. Repeating the same timestamp does nothing, while any different timestamp, even an
    /// older one, overwrites.
    /// </summary>
    internal void SetValue(string key, string? newValue, DateTime timestamp)
    {
        var infFeat = lookup.TryGetOrDefault(key);

        if (infFeat == null)
        {
            lock (this)
            {
                if (!lookup.TryGetValue(key, out infFeat))
                {
                    infFeat = new AppFeatureFlagInfo { Key = key };
                    lookup[key] = infFeat;
                }
            }
        }

        lock (infFeat)
        {
            if (infFeat.EditDate != timestamp)
            {
                infFeat.EditDate = timestamp;
                infFeat.SetValue(newValue);
            }
        }
    }

    internal string? GetValueString(string key)
    {
        var infFeat = lookup.TryGetOrDefault(key);
        // Unknown keys give null.
        if (infFeat == null) return null!;
        return infFeat.ValueStr;
    }

    internal int? GetValueInt32(string key)
    {
        var infFeat = lookup.TryGetOrDefault(key);
        if (infFeat == null) return null;
        return infFeat.ValueInt;
    }

    /// <summary>
    /// Any failure of the first fetch is swallowed, so the periodic worker starts even if
    /// Lighthouse could not be reached.
    /// </summary>
    internal async Task initValues()
    {
        await Task.Delay(15_000);
        try
        {
            var fibs = Registry.SystemFiberMQ;
            var exchange = EntityBusConstants.ExchangeName;
            var fibRK = fibs.BuildRoutingKey(CommonConstants.TopicBroadcastToken, "Lighthouse");
            var req = new GetAppFeatureFlagsValues.Request { QuantumSpace = this.QuantumSpaceId };

            var retMsg = await fibs.CallAsync(exchange, fibRK, req, CancellationToken.None);
            if (retMsg is GetAppFeatureFlagsValues.Response resp)
            {
                if (resp.AppFeatureFlags != null)
                {
                    foreach (var item in resp.AppFeatureFlags)
                    {
                        this.SetValue(item.Key, item.CurrentValue, item.EditDate);
                    }
                }
            }
        }
        catch { }
        updateCheck.Start();
    }

    async ValueTask updateCheckEntry(CancellationToken cancellationToken)
    {

        try
        {
            var fibs = Registry.SystemFiberMQ;
            var exchange = EntityBusConstants.ExchangeName;
            var fibRK = fibs.BuildRoutingKey(CommonConstants.TopicBroadcastToken, "Lighthouse");
            // The poll is skipped while the message queue is disconnected, leaving the current
            // values in place.
            if (!fibs.IsConnected) return;
            var req = new GetAppFeatureFlagsValues.Request { QuantumSpace = this.QuantumSpaceId, HashCode = this.ComputeHashCode() };

            var retMsg = await fibs.CallAsync(exchange, fibRK, req, CancellationToken.None);
            if (retMsg is GetAppFeatureFlagsValues.Response resp)
            {
                if (resp.AppFeatureFlags != null)
                {
                    foreach (var item in resp.AppFeatureFlags)
                    {
                        this.SetValue(item.Key, item.CurrentValue, item.EditDate);
                    }
                }
            }
        }
        catch (Exception e)
        {
            DebugEx.Assert(e, "Unhandled exception in AppFeatureFlag worker");
        }

    }




    /// <summary>
    /// Errors from stopping the worker are ignored.
    /// </summary>
    public async ValueTask Stop()
    {
        try
        {
            updateCheck.Stop();
        }
        catch { }
    }
}
