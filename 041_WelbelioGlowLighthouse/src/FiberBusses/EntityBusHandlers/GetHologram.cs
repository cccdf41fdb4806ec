namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
    /// <summary>
    /// Declares no members, so it holds no state and offers no handler.
    /// </summary>
    public static class GetHologram
    {
    }
}
