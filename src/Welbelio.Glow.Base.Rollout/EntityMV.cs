/*
 * Holds one entity's rollout state for display: a descriptor from the entities query, plus the
 * flags and service counts that RolloutMonitor writes on each probe. The display strings and
 * progress values are computed on read from those fields, so they change as soon as the monitor
 * updates the descriptor or counts.
 */
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities;

using System;
using System.ComponentModel;
using System.Linq;

namespace Welbelio.Glow.Base.Rollout;

[EditorBrowsable(EditorBrowsableState.Never)]
public class EntityMV
{
    public EntityDescriptor Descriptor { get; set; } = default!;

    public string? ID { get => Descriptor?.Id; }
    public string? IDLabel { get => "ID : " + Descriptor?.Id; }
    public string Name { get => (Descriptor?.Name ?? "unnamed").Clamp(32, "..."); }

    public long TargetDeploymentId { get; set; }

    public long HologramDeploymentId { get => Descriptor?.HologramDeploymentId ?? 0; }
    public bool IsFinished { get; set; }
    public bool IsOnline { get; set; }
    public bool IsDeploying { get; set; }
    public bool IsSuccess { get; set; }
    public bool IsFailed { get; set; }
    public bool IsWarning { get; set; }

    public int ServicesUpgraded { get; set; }
    public int ServicesToUpgrade { get; set; }

    /// <summary>
    /// With nothing to upgrade, this reports full progress, so the entity counts as done in the
    /// monitor's average; ProgressBarValue returns zero in that case instead. Example: 3 of 4
    /// upgraded plus SubProgress 0.05 gives 0.8 before Saturate.
    /// </summary>
    public double Progress { get => ServicesToUpgrade == 0 ? 1.0f : ((double)ServicesUpgraded / ServicesToUpgrade + SubProgress).Saturate(); }

    public double ProgressBarValue { get => ServicesToUpgrade == 0 ? 0.0f : ((double)ServicesUpgraded / ServicesToUpgrade + SubProgress).Saturate(); }

    public double  SubProgress { get; set; }

    /// <summary>
    /// Holds Progress times ten, rounded, as last seen by the monitor's animation step; -1 means
    /// not yet taken.
    /// </summary>
    public int SubProgressSnapshot = -1;

    /// <summary>
    /// A service whose DeploymentId differs from the target shows "Waiting.." in place of its
    /// status.
    /// </summary>
    public string? Tooltip
    {
        get
        {
            if (Descriptor.Services != null)
            {
                return string.Join
                (
                    Environment.NewLine,
                    Descriptor.Services?.Select(srv => $"- {srv.ServiceName} :{Environment.NewLine}        DeploymentId : {srv.DeploymentId}{Environment.NewLine}        Status : {(srv.DeploymentId != TargetDeploymentId ? "Waiting.." : srv.DeploymentStatus)}{Environment.NewLine}        Step : {srv.DeploymentStep}{(srv.DeploymentStep != default ? "..." : null)}{Environment.NewLine}")
                );
            }
            else
                return null;
        }
    }
}
