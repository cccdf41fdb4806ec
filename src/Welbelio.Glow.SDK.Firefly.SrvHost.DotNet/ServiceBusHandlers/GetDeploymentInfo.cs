/*
 * Reports this host's deployment state to a Lighthouse requester as one fixed service descriptor,
 * built from static Program fields.
 */
using Welbelio.Glow.API.Internal.Firefly;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using GetDeploymentInfoMsg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServiceBusHandlers;

public static class GetDeploymentInfo
{
  public static async Task<GetDeploymentInfoMsg.Response?> Handle(IFiber fiber, GetDeploymentInfoMsg.Request req, CancellationToken cancellationToken)
  {
    if (req.GetEntityType() != "Lighthouse")
      return null;

    // Without a QuantumSpace, the response carries only IsSuccess = false.
    if (Program.QuantumSpace is null)
      return new GetDeploymentInfoMsg.Response()
      {
        IsSuccess = false,
      };
      
    // Otherwise the statuses are constant: the one service is always reported as Running, Deployed
    // and Idle. A missing Hologram gives a compatibility version of 0.
    return new GetDeploymentInfoMsg.Response()
    {
      IsSuccess = true,

      SDK_Compatibility_Version = Program.Hologram?.SDK_Compatibility_Version ?? 0,

      DeploymentId = Program.DeploymentId,

      Services = new List<GetDeploymentInfoMsg.Response.ServiceDescriptor>()
      {
        new GetDeploymentInfoMsg.Response.ServiceDescriptor()
        {
          // The descriptor repeats the top-level DeploymentId.
          ServiceName = Program.ServiceName,
          DeploymentId = Program.DeploymentId,
          ExecutionStatus = ServiceExecutionStatus.Running,
          DeploymentStatus = ServiceDeploymentStatus.Deployed,
          DeploymentStep = ServiceDeploymentSteps.Idle,
        },
      }
    };
  }
}
