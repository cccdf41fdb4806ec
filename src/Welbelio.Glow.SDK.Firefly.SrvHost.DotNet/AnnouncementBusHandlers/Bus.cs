/*
 * Handles announcement messages that arrive over the fiber bus and applies the ones meant for this
 * service host to process-wide state held on Program. Messages are matched by type in turn.
 * Several announcement types are ignored outright; the rest are filtered by sender entity type and
 * by Program.QuantumSpaceId before anything is done. The actions are: entering hold mode on a new
 * deployment, pushing feature-flag changes into the flag service, switching the inspection log
 * level, and forcing a full memory compaction. Every path returns null, so no reply message is
 * ever produced.
 */
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.AnnouncementBusHandlers;

internal static class Bus
{
  public static async Task<FiberMsg> OnRx(IFiber _fiber, FiberMsg? _req, CancellationToken cancellationToken, IHandlerContext ctx)
  {
    if (_req == null)
      return null;

    // These announcement types are accepted but need no action here. Returning early keeps them
    // from reaching the assert at the end.
    if (_req is QuantumSpaceMaintenanceModeChanged or QuantumSpaceDomainTransferAnnouncement or RequiresHailAnnouncement or ServiceGroupChangedAnnouncement or QuantumSpaceUpdateAnnouncement or QuantumSpaceDeleteAnnouncement or DefaultQuantumSpaceChanged or QuantumSpaceIsEnabledChanged or ServiceIsEnabledChanged or EntityGroupUpdateAnnouncement)
      return null;

    if (_req is NewDeploymentAnnouncement a)
    {
      if (Program.QuantumSpaceId != a.QuantumSpaceId)
        return null;

      // An announcement that carries this process's own deployment id does not describe a newer
      // deployment, so hold mode is not entered.
      if (a.DepoymentId == Program.DeploymentId)
        return null;

      // if service upgrade method is prestop, then put the service into hold mode

      if (Program.ServiceDescriptor?.UpgradePolicy?.UpgradeMethod == SDK.HologramDescriptors.ServiceUpgradeMethods.Basic)
      {
        Console.WriteLine("Putting service into hold mode (pre-stop)");
        Program.SetHoldMode();
      }

      return null;
    }

    if (_req is AppFeatureFlagsValueChangedAnnouncement b)
    {
      // Flag changes are applied only when the sender's entity type is Lighthouse.
      if (_req.GetEntityType() != "Lighthouse")
        return null;

      if (Program.QuantumSpaceId != b.QuantumSpaceId)
        return null;

      // get Program.AppFeatureFlagService
      var afsvc = Program.AppFeatureFlagService;

      if (afsvc == null)
        return null;

      // process each value change, calling afsvc.SetValue(key, newValue)
      if (b.Changes != null && b.Changes.Count > 0)
      {
        // Changes are applied in list order, so when a key appears twice the later entry is set
        // last.
        foreach (var change in b.Changes)
          afsvc.SetValue(change.Key, change.NewValue, change.EditDate);
      }

      return null;
    }

    if (_req is QuantumSpaceInspectModeChanged qsim)
    {
      if (_req.GetEntityType() != "Lighthouse")
        return null;

      if (Program.QuantumSpaceId != qsim.QuantumSpaceId)
        return null;

      // Inspection mode raises the level to Debug; leaving it passes null instead of a specific
      // level.
      if (qsim.IsInInspect)
        InspectionConfigurationSource.Provider.SetLevel(Microsoft.Extensions.Logging.LogLevel.Debug);
      else
        InspectionConfigurationSource.Provider.SetLevel(null);

      return null;
    }

    if (_req is MemoryCompactionRequest mcr)
    {
      if (_req.GetEntityType() != "Lighthouse")
        return null;

      // Yields first so the caller regains control before the blocking collection below runs.
      await Task.Yield();

      ConsoleEx.WriteLine("Compacting memory as instructed by Lighthouse [" + _req.GetEntityId() + "] ...");

      // CompactOnce makes the next blocking full collection also compact the large object heap,
      // after which the setting reverts to its default.
      System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;

      try
      {
        // This is a blocking, compacting collection of every generation. Any exception is
        // swallowed so the completion line is still written.
        GC.Collect(GC.MaxGeneration, GCCollectionMode.Aggressive, true, true);
      }
      catch
      {
      }

      ConsoleEx.WriteLine("Memory compaction completed.");
      return null;
    }

    // A message type not matched above reaches this assert and is otherwise dropped.
    DebugEx.Assert("Unknown fiber msg received");
    return null;
  }
}
