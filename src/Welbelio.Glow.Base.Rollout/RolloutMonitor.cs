/*
 * Tracks a rollout across entities by polling an entities query and turning each reply into
 * per-entity progress and status flags, plus an overall percentage. Callers set the final
 * hologram, which fixes the services that count and their groups, and the target deployment id;
 * UpdateServiceGroups can add group memberships from the server. ProbeAsync is then called
 * repeatedly. It nudges the animated sub-progress, fetches the entities, creates one view model
 * per new entity id and updates those not yet finished. It returns true once the overall progress
 * reaches 100, at which point it marks every entity finished. View models are kept both in a
 * lookup by id and in the Entities list.
 */
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.SPChannel.Channels;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ServiceDescriptor = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo.Response.ServiceDescriptor;
using ServiceGroupsList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.List;

namespace Welbelio.Glow.Base.Rollout;

[EditorBrowsable(EditorBrowsableState.Never)]
public class RolloutMonitor<TEntityMV> where TEntityMV : EntityMV, new()
{
    public Hologram? FinalHologram { get; private set; }
    /// <summary>
    /// long.MaxValue means no deployment id has been set, and ProbeAsync then reports 0 percent; a
    /// value of 0 makes it report 100.
    /// </summary>
    public long DeploymentId { get; private set; } = long.MaxValue;
    /// <summary>
    /// Lowercased names of the services that count toward each entity's upgrade totals and failure
    /// checks.
    /// </summary>
    public readonly HashSetTS<string> InDeploymentServices = new(StringComparer.InvariantCultureIgnoreCase);

    /// <summary>
    /// Maps a lowercased service name to the groups it deploys to; a null or empty set means the
    /// service goes to every entity (see m).
    /// </summary>
    public readonly DictionaryTS<string, HashSet<string>?> NewServiceDeploymentGroups = new(StringComparer.InvariantCultureIgnoreCase);
    public readonly Action<TEntityMV>? EntityMV_Configure;
    public VFFilteredList<TEntityMV> Entities { get; } = [];
    private readonly DictionaryTS<string, TEntityMV> _EntityLookup = new();
    /// <summary>
    /// Flips on each probe, so the deployment info timeout sent to the server alternates between 5
    /// and 20 seconds.
    /// </summary>
    private bool ticktock;

    public RolloutMonitor(Action<TEntityMV>? EntityMV_Configure = null)
    {
        this.EntityMV_Configure = EntityMV_Configure;
    }

    /// <summary>
    /// Adds to both collections and never clears them, so a second call keeps the services from the
    /// first. Group sets from the schema overwrite any earlier entry for the same name.
    /// </summary>
    public void SetHologram(Hologram FinalHologram)
    {
        this.FinalHologram = FinalHologram;

        if (FinalHologram?.FireflySchema?.Services != null)
        {
            foreach (var srv in FinalHologram.FireflySchema.Services)
            {
                if (srv is not null && !string.IsNullOrEmpty(srv.Name))
                    NewServiceDeploymentGroups[srv.Name.ToLowerInvariant()] = srv.ServiceGroups?.ToHashSet(StringComparer.OrdinalIgnoreCase);
            }

            foreach (var srv in FinalHologram.FireflySchema.Services)
            {
                // Services hosted Self_Hosted or Standalone are left out of both the upgrade counts and
                // the failure checks.
                if (!string.IsNullOrEmpty(srv.Name) && srv.ServiceHost != ServiceHosts.Self_Hosted && srv.ServiceHost != ServiceHosts.Standalone)
                    InDeploymentServices.Add(srv.Name.ToLowerInvariant());
            }
        }
    }

    public void SetDeploymentId(long DeploymentId)
    {
        this.DeploymentId = DeploymentId;
    }

    /// <summary>
    /// Merges the server's service group memberships into NewServiceDeploymentGroups, and throws
    /// when the reply is missing or unsuccessful.
    /// </summary>
    public async Task UpdateServiceGroups(AsyncChannel Channel, CancellationToken cancellationToken)
    {
        ServiceGroupsList.Request qSpaceGetServiceGroupsRequest = new();
        // A token that can't be cancelled gets a 30 second timeout; a cancellable token is passed
        // with no timeout.
        var serviceGroups = await Channel.SendRequestAsync<ServiceGroupsList.Response>(qSpaceGetServiceGroupsRequest, Timeout: cancellationToken.CanBeCanceled ? default(TimespanEx?) : TimespanEx.FromSeconds(30), cancellationToken: cancellationToken);
        if (serviceGroups is null || !serviceGroups.IsSuccess)
            throw new Exception("Could not get service groups");
        if (serviceGroups.ServiceGroups is not null)
        {
            foreach (var serviceGroup in serviceGroups.ServiceGroups)
            {
                if (serviceGroup.Services is not null && serviceGroup.Services.Count > 0)
                {
                    foreach (var service in serviceGroup.Services)
                    {
                        if (!string.IsNullOrWhiteSpace(service))
                        {
                            var normalizedService = service.ToLowerInvariant();
                            if (!NewServiceDeploymentGroups.TryGetValue(normalizedService, out var groups))
                                NewServiceDeploymentGroups[normalizedService] = groups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                            // A key stored with a null value, as SetHologram does for a service
                            // without groups, is given a fresh set. After that the service is
                            // limited to the groups listed here.
                            if (groups is null)
                                NewServiceDeploymentGroups[normalizedService] = groups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                            groups.Add(serviceGroup.Name.ToLowerInvariant());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the rollout is complete or qSpace is disabled. Returns false while still
    /// in progress, on a missing or unsuccessful reply, or on any exception, which is asserted and
    /// then swallowed.
    /// </summary>
    public async Task<bool> ProbeAsync(AsyncChannel Channel, CancellationToken cancellationToken)
    {
        try
        {
            animateSubProgress();

            ticktock = !ticktock;
            var qSpaceGetEntities = new Request
            {
                EntityTypes = ["Firefly", "Prism"],
                DeploymentInfoRequestTimeout = (ticktock ? TimespanEx.FromSeconds(5) : TimespanEx.FromSeconds(20)).SecondsI,
                Flags = Request.eFlags.GetDeploymentInfo | Request.eFlags.GetServiceGroups | Request.eFlags.GetDisabledServices
            };

            var EntitiesInfo = await Channel.SendRequestAsync<Response>(qSpaceGetEntities, Timeout: cancellationToken.CanBeCanceled ? default(TimespanEx?) : TimespanEx.FromSeconds(30), cancellationToken: cancellationToken);

            if (EntitiesInfo is not null && EntitiesInfo.IsSuccess && EntitiesInfo.Entities is not null)
            {
                if (EntitiesInfo.IsQSpaceDisabled)
                    return true;

                // Disabled names are trimmed and lowercased like the keys of InDeploymentServices,
                // so the Contains check below can match them; a missing list gives an empty set.
                HashSet<string> disabledServices = EntitiesInfo?.DisabledServices?.Select(s => s?.TrimOrNull()?.ToLowerInvariant()).WhereNotNull().ToHashSet(StringComparer.OrdinalIgnoreCase) ?? [];
                foreach (var entity in EntitiesInfo!.Entities!)
                {
                    // Tries a lookup without the lock first, then checks again under the lock, so
                    // concurrent probes can't create two view models for one entity id.
                    var mv = _EntityLookup.TryGetOrDefault(entity.Id)!;
                    if (mv is null)
                    {
                        lock (_EntityLookup)
                        {
                            if (!_EntityLookup.TryGetValue(entity.Id, out mv!))
                            {
                                mv = new TEntityMV
                                {
                                    Descriptor = entity
                                };

                                EntityMV_Configure?.Invoke(mv);

                                _EntityLookup.Add(entity.Id, mv);
                                Entities.Add(mv);
                            }
                        }
                    }

                    // Once finished, an entity keeps its state and later replies don't update it.
                    if (!mv.IsFinished)
                    {
                        mv.Descriptor = entity;
                        mv.TargetDeploymentId = DeploymentId;
                        // IsOnline only ever turns on: an entity that has responded stays online
                        // even if a later reply says it didn't.
                        mv.IsOnline |= entity.Responded;
                        var entityServiceGroups = entity.ServiceGroups?.Count > 0 ? entity.ServiceGroups?.ToHashSet() : null;

                        if (mv.Descriptor?.Services is not null)
                        {
                            // Counts in-deployment services that target this entity's groups and
                            // aren't disabled. Example: service a has no groups and service b has
                            // group x; for an entity in group y, a counts and b doesn't, so
                            // ServicesToUpgrade is 1.
                            mv.ServicesToUpgrade = InDeploymentServices.Count(k => m(k, entityServiceGroups!) && !disabledServices.Contains(k));
                            // Counts in-deployment services whose first found descriptor on this
                            // entity already carries the target deployment id; the group and
                            // disabled filters above aren't applied here.
                            mv.ServicesUpgraded = InDeploymentServices.Count(kv => mv.Descriptor.Services.Where(srv => srv.DeploymentStatus != ServiceDeploymentStatus.NotFound).FirstOrDefault(srv => string.Equals(srv.ServiceName, kv, StringComparison.OrdinalIgnoreCase))?.DeploymentId == this.DeploymentId);
                            mv.IsFailed = mv.Descriptor.Services.Any(n);

                            // A nonzero SDK compatibility version that differs from the hologram's
                            // ends this entity's rollout with a warning and skips the finish
                            // checks below.
                            if (entity.SDK_Compatibility_Version != 0 && FinalHologram!.SDK_Compatibility_Version != 0 && entity.SDK_Compatibility_Version != FinalHologram!.SDK_Compatibility_Version)
                            {
                                mv.IsFinished = true;

                                mv.IsDeploying = false;
                                mv.IsWarning = true;
                                continue;
                            }
                        }
                        else
                        {
                            mv.ServicesToUpgrade = 0;
                            mv.ServicesUpgraded = 0;
                        }

                        // Finished only once the entity reports a hologram deployment id at or
                        // past the target, and either all counted services are upgraded or one has
                        // failed.
                        mv.IsFinished = (mv.HologramDeploymentId != 0 && mv.HologramDeploymentId >= DeploymentId) && (mv.ServicesToUpgrade == mv.ServicesUpgraded || mv.IsFailed);
                        mv.IsDeploying = mv.IsOnline && !mv.IsFinished;
                        mv.IsSuccess = mv.IsOnline && !mv.IsFailed && !mv.IsWarning && mv.IsFinished;
                    }
                }

                // Only online entities that haven't failed are averaged, so offline or failed
                // entities don't hold the total back.
                var online = _EntityLookup.Values.Where(e => e.IsOnline && !e.IsFailed).ToList();

                // Example: two online entities with Progress 1.0 and 0.5 give (1.5 / 2) * 100 =
                // 75.
                if (DeploymentId == long.MaxValue)
                    DeploymentProgress = 0;
                else if (DeploymentId == 0)
                    DeploymentProgress = 100;
                else if (EntitiesInfo.Entities.Count == 0)
                    DeploymentProgress = 100;
                else if (online.Count == 0)
                    DeploymentProgress = 100;
                else if (_EntityLookup.Count > 0)
                    DeploymentProgress = (int)((online.Sum(e => e.Progress) / ((float)online.Count)) * 100).Clamp(0, 100);

                // At 100, every known entity is forced finished, including any skipped this round,
                // and success then only needs it to be online with no failure or warning.
                if (DeploymentProgress >= 100)
                {
                    foreach (var mv in _EntityLookup.Values)
                    {
                        mv.IsFinished = true;
                        mv.IsDeploying = false;
                        mv.IsSuccess = !mv.IsFailed && !mv.IsWarning && mv.IsOnline;
                    }

                    return true;
                }
                else
                    return false;
            }

            return false;
        }
        catch (Exception ex)
        {
            DebugEx.Assert(ex, "Could not ReloadEntities()");
            return false;
        }
    }

    public int DeploymentProgress { get; set; }
    public string DeploymentProgressStr { get => $"{DeploymentProgress} %"; }

    /// <summary>
    /// Adds 1/80 to a deploying, online entity's SubProgress on a random half of calls, capped at
    /// 1/8, so the bar creeps between real updates; other entities reset to 0. Exceptions are
    /// ignored so the probe can continue.
    /// </summary>
    private void animateSubProgress()
    {
        try
        {
            foreach (var mv in _EntityLookup.Values)
            {
                if (!mv.IsOnline || !mv.IsDeploying)
                {
                    mv.SubProgress = 0;
                    continue;
                }
                mv.SubProgress = (mv.SubProgress + (MathTools.GetRandomBoolean() ? (1.0d / 80.0d) : 0)).Clamp(0, 1.0d / 8.0d);
                var progress = (int)Math.Round(mv.Progress * 10);
                if (progress != mv.SubProgressSnapshot)
                {
                    mv.SubProgressSnapshot = progress;
                }

            }
        }
        catch { }
    }

    /// <summary>
    /// Decides whether a service deploys to an entity: ungrouped services go everywhere, and
    /// grouped ones only to entities that share at least one group name.
    /// </summary>
    private bool m(string serviceName, HashSet<string>? entityGroups)
    {
        var serviceGroups = NewServiceDeploymentGroups.TryGetOrDefault(serviceName?.ToLower() ?? string.Empty);
        if (serviceGroups is null || serviceGroups.Count == 0)
            return true; // No service groups, so allow deployment of this service.
        if (entityGroups is null || entityGroups.Count == 0)
            return false; // No entity groups, so prohibit deployment of this service.

        return serviceGroups.Any(g => entityGroups.Contains(g));
    }

    /// <summary>
    /// A service counts as failed only if it is in deployment, carries the target deployment id and
    /// has an Error execution status.
    /// </summary>
    private bool n(ServiceDescriptor srv)
    {
        return InDeploymentServices.Any(k => string.Equals(k, srv.ServiceName, StringComparison.OrdinalIgnoreCase) && DeploymentId == srv.DeploymentId) && srv.ExecutionStatus == ServiceExecutionStatus.Error;
    }
}

/// <summary>
/// Non-generic form that uses the base EntityMV as its view model.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class RolloutMonitor : RolloutMonitor<EntityMV>
{
    public RolloutMonitor(Action<EntityMV>? EntityMV_Configure = null) : base(EntityMV_Configure)
    {
    }
}
