/*
 * Reports the deployment state of one quantum space, looked up by qSpaceId. The reply carries the
 * space's deployment id, this entity's SDK compatibility version and one descriptor per service
 * supervisor. Each descriptor holds the service name, deployment id, execution status, deployment
 * status and deployment step.
 */
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.VFSharp;
using Welbelio.VFSharp.Common.Types.Collections;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Request = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo.Request;
using Response = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo.Response;

namespace Welbelio.Glow.Firefly.EntityBusHandlers;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class GetDeploymentInfo
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static async Task<Response?> Handle(IFiber fiber, Request req, CancellationToken cancellationToken)
    {
        if (req.GetEntityType() != "Lighthouse")
            return null;
        var qspace = Registry.QuantumSpaces!.TryGetOrDefault(req.qSpaceId);
        // An unknown id gets a failure response with no other fields set. A non-Lighthouse target
        // gets null instead.
        if (qspace == null)
            return new()
            {
                IsSuccess = false,
            };
        return new()
        {
            IsSuccess = true,
            SDK_Compatibility_Version = Registry.MySdkCompatibilityVersion,
            DeploymentId = qspace.DeploymentId,
            Services = qspace.Supervisors!.Values.Select(s => new Response.ServiceDescriptor
            {
                ServiceName = s.ServiceName,
                DeploymentId = s.DeploymentId,
                ExecutionStatus = s.ServiceExecutionStatus,
                DeploymentStatus = s.ServiceDeploymentStatus,
                DeploymentStep = s.ServiceDeploymentStep,
            }).ToList(),
        };
    }
}
