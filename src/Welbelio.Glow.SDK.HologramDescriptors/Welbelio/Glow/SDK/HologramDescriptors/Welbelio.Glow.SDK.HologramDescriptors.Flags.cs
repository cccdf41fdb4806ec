namespace Welbelio.Glow.SDK.HologramDescriptors
{
    [Flags]
    public enum HologramFlags
    {
        None = 0,

        TrimmedAppSettings = 1 << 0,
        /// <summary>
        /// Set when a compiled hologram's file list was changed afterwards (HologramTools).
        /// </summary>
        Modified = 1 << 1,
    }

    /// <summary>
    /// Stored as a byte; the gap between 0 and 100 leaves room for other methods.
    /// </summary>
    public enum ServiceUpgradeMethods : byte
    {
        Basic = 0,
        Overlapping = 100,
    }
}
