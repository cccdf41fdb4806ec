namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers
{
    public static partial class Hail
    {
        private static readonly object locker = new object();
        private static readonly Welbelio.AsyncLocker asyncLocker = new Welbelio.AsyncLocker();

        /// <summary>
        /// Starts 10000 before now so the cache counts as stale from the start.
        /// </summary>
        private static Welbelio.TimespanEx lastUpdated = Welbelio.TimespanEx.GetTimeStamp() - 10000f;
        private sealed record cached_MaLi_configs(float? CPU_Threshold, float? CPU_Sensitivity, float? Memory_Threshold, float? Memory_Sensitivity);
        /// <summary>
        /// Null until first filled, since default of a record class is null.
        /// </summary>
        private static cached_MaLi_configs cachedData = default;

        public static Task<Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Response> Handle(Welbelio.Glow.SDK.Fiber.IFiber fiber, Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail.Request req, CancellationToken cancellationToken)
        {
            // The fiber argument is not passed on; only the request and token are.
            return Handle(req, cancellationToken);
        }
    }
}
