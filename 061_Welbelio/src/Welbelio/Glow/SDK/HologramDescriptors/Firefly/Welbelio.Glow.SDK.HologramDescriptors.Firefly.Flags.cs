namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    /// <summary>
    /// Values are powers of two but the enum lacks [Flags], so ToString won't list combined
    /// members.
    /// </summary>
    public enum ContainerizationMethods
    {
        None = 0,
        Containerize = 1 << 0,
        PreferContainers = 1 << 1,
    }

    public enum ServiceBuilds
    {
        AnyCpu = 0,
        Win_AnyCpu = 1,
        Win_x86 = 2,
        Win_x64 = 3,
        Linux_AnyCpu = 4,
        Linux_x86 = 5,
        Linux_x64 = 6,
        Linux_Arm64 = 7,
        Browser_Any = 8,
        Browser_Wasm = 9,
    }

    public enum ServiceHosts
    {
        DotNet_Portable = 0,
        Self_Contained = 1,
        Self_Hosted = 2,
        Standalone = 3,
        /// <summary>
        /// Shares 0 with DotNet_Portable, so parsing or printing 0 may show either name.
        /// </summary>
        [Obsolete]
        DotNet = 0,
    }
}
