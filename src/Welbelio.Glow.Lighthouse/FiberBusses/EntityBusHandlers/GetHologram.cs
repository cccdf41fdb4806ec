using Welbelio.Glow.SDK.HologramDescriptors;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
    /// <summary>
    /// Answers with the current hologram of the asked quantum space, packed as the callers unpack
    /// it (HologramTools.DeserializeAsync without password). An unknown space or a space without a
    /// hologram gives a failed response.
    /// </summary>
    public static class GetHologram
    {
        public static Task<Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Request req, CancellationToken cancellationToken)
        {
            var hologram = Registry.QuantumSpaces.TryGetOrDefault(req.QuantumSpaceId)?.Hologram;
            var payload = hologram?.Serialize();
            return Task.FromResult(new Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram.Response()
            {
                IsSuccess = payload is not null,
                Payload = payload,
            });
        }
    }
}
