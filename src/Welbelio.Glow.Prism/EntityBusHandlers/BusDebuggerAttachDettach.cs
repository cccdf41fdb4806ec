/*
 * Attaches or detaches a debugger service on a quantum space. The service name is trimmed and
 * lower-cased, and the space is looked up by name (case-insensitive) when one is given and by id
 * otherwise. The space's attached-service map, its HasAttachedDebuggerServices flag and its REST
 * hook router schema are then updated together. Lookup failures are reported in the response
 * rather than thrown.
 */
using System.Collections.Concurrent;

using Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages;
using DebuggerAttachDettach = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach;

using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.Prism.EntityBusHandlers;

public static class BusDebuggerAttachDettach
{
 public static async Task<DebuggerAttachDettach.Response?> Handle(
  IFiber fiber,
  Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach.Request req,
  CancellationToken cancellationToken
 )
 {
  // Inside a reactor any sender is served; elsewhere only Lighthouse requests are, and others get
  // no response.
  if (!Registry.IsRunningInReactor && req.GetEntityType() != "Lighthouse")
  {
   return null;
  }

  // Normalising here makes " Api " and "api" the same key in both the map and the router.
  var serviceName = req.ServiceName?.Trim()?.ToLowerInvariant();
  if (string.IsNullOrEmpty(serviceName))
  {
   return new DebuggerAttachDettach.Response()
   {
    IsSuccess = false,
    Message = $"Invalid service name '{req.ServiceName}'",
   };
  }

  QuantumSpaceInfo? qspace = null;
  if (!string.IsNullOrWhiteSpace(req.QuantumSpaceName))
  {
   // A non-blank name takes precedence, and QuantumSpaceId is then ignored.
   qspace = Registry.QuantumSpaces.Values.FirstOrDefault(q => string.Equals(q.Name, req.QuantumSpaceName, StringComparison.OrdinalIgnoreCase));
  }
  else
  {
   qspace = Registry.QuantumSpaces.TryGetOrDefault(req.QuantumSpaceId);
  }
  if (qspace is null)
  {
   return new DebuggerAttachDettach.Response()
   {
    IsSuccess = false,
    Message = $"Quantum space not found",
   };
  }

  if (req.Attached)
  {
   var asList = qspace?.AttachedDebuggerServices;
   if (asList is null)
   {
    return new DebuggerAttachDettach.Response()
    {
     IsSuccess = false,
     Message = $"Could net get attached debugger list",
    };
   }
   if (qspace is not null)
   {
    //clear old & set new
    qspace.RESTHookRouter?.SetSchema(serviceName, 0, 0, req.PrismSchema);
   }

   lock (asList)
   {
    // Re-attaching a service that is already listed keeps its entry and only updates
    // IsReactorDebugger.
    if (!asList.TryGetValue(serviceName, out var as1))
    {
     asList[serviceName] = as1 = new QuantumSpaceInfo.AttachedDebuggerServiceInfo();
    }
    as1.IsReactorDebugger = req.IsReactorDebugger;

    if (qspace is not null)
    {
     // The flag is recomputed inside the lock, so it matches the map's count at the moment of the
     // change.
     qspace.HasAttachedDebuggerServices = qspace.AttachedDebuggerServices.Count > 0;
    }
   }
   return new DebuggerAttachDettach.Response()
   {
    IsSuccess = true,
    QuantumSpaceId = qspace.Id,
   };
  }
  else
  {
   // Detaching a service that is not listed still succeeds; the flag is recomputed and the router
   // schema cleared to null either way.
   var detachList = qspace.AttachedDebuggerServices;
   lock (detachList)
   {
    detachList.Remove(serviceName);
    qspace.HasAttachedDebuggerServices = detachList.Count > 0;
   }
   qspace.RESTHookRouter?.SetSchema(serviceName, 0, 0, null);
   return new DebuggerAttachDettach.Response()
   {
    IsSuccess = true,
    QuantumSpaceId = qspace.Id,
   };
  }
 }
}
