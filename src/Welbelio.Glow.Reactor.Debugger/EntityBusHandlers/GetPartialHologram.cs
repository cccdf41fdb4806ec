/*
 * Answers a request for the debugger's hologram without awaiting anything, so every path returns
 * an already completed task. The request must name the entity type "Lighthouse", compared
 * case-sensitively, and a service name equal to Program.ServiceName ignoring case; otherwise a
 * Response with IsSuccess false comes back. On success Program.hologram is serialized with
 * HologramTools.Serialize and the Response is wrapped in a FiberMsgpack, while rejections and
 * caught exceptions return the bare Response.
 */
using System.ComponentModel;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors;

namespace Welbelio.Glow.Reactor.Debugger.EntityBusHandlers
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static class GetPartialHologram
  {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static Task<FiberMsg?> Handle(IFiber _fiber, Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Request req, CancellationToken cancellationToken)
    {
      try
      {
        req.GetEntityId();

        if (req.GetEntityType() != "Lighthouse")
          return Task.FromResult<FiberMsg?>(new Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Response
          {
            IsSuccess = false,
          });

        if (!string.Equals(Program.ServiceName,req.ServiceName, StringComparison.OrdinalIgnoreCase)) 
        {
          return Task.FromResult<FiberMsg?>(new Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Response
          {
            IsSuccess = false,
            Message = "Invalid service ",
          });
        }


        return Task.FromResult<FiberMsg?>(new FiberMsgpack()
          { 
            Message = new Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Response
            {
              IsSuccess = true,
              Hologram = HologramTools.Serialize(Program.hologram, true)
            }
          });
      }
      catch (Exception ex)
      {
        // Any exception, including one thrown while serializing, becomes a failed Response
        // carrying the exception's message instead of propagating to the bus.
        return Task.FromResult<FiberMsg?>(new Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram.Response
        { 
          IsSuccess = false, 
          Message = ex.Message,
        });
      }
    }
  }
}
