/*
 * Message pair for one quantum space's deployment state, chosen by qSpaceId. The response returns
 * success, an SDK compatibility number, the deployment id and an optional list of services. Each
 * service has its execution status, deployment status and current deployment step.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Annotations;
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;

[EditorBrowsable(EditorBrowsableState.Never)]
[MessagePackObject]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Request : FiberMsg
{
    [Key(nameof(qSpaceId))] public long qSpaceId { get; set; }
}


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
[Shiny(ClientSDK = ClientSDK.None, ServerSDK = ServerSDK.None)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }
    [Key(nameof(SDK_Compatibility_Version))] public uint SDK_Compatibility_Version { get; set; }

    [Key(nameof(DeploymentId))] public long DeploymentId { get; set; }

    /// <summary>
    /// Nullable, so readers must handle a response that has no service list.
    /// </summary>
    [Key(nameof(Services))] public List<ServiceDescriptor>? Services { get; set; }


    [EditorBrowsable(EditorBrowsableState.Never)]
    [MessagePackObject]
    public sealed class ServiceDescriptor : SafeType
    {
        [Key(nameof(ServiceName))] public string? ServiceName { get; set; }

        /// <summary>
        /// Each service carries its own DeploymentId next to the response-level one, so the two are
        /// read separately.
        /// </summary>
        [Key(nameof(DeploymentId))] public long DeploymentId { get; set; }

        [Key(nameof(ExecutionStatus))] public ServiceExecutionStatus ExecutionStatus { get; set; }

        [Key(nameof(DeploymentStatus))] public ServiceDeploymentStatus DeploymentStatus { get; set; }

        [Key(nameof(DeploymentStep))] public ServiceDeploymentSteps DeploymentStep { get; set; }
    }
}
