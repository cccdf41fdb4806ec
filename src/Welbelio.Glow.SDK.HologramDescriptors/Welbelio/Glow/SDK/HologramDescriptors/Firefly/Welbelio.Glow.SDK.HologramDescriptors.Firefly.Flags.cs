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
        /// <summary>No build chosen yet (the project editor's first choice).</summary>
        Unknown = -1,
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

        // Build channels: Lighthouse keeps a service's files per channel ("release:file.dll")
        // and falls back along a chain that ends at Release (ServiceBuildChain). Numbered
        // from 100 so the platform values above keep their wire values.
        Release = 100,
        Staging = 101,
        StagingAlpha = 102,
        StagingBeta = 103,
        StagingCandidate = 104,
        Debug = 105,
        DebugLocal = 106,
        DebugRemote = 107,
        Testing = 108,
        TestingIntegration = 109,
        /// <summary>
        /// Asked by Prism in developer mode: when the chain finds nothing, every build's files are
        /// searched.
        /// </summary>
        Silver = 110,
        /// <summary>
        /// A local development build read straight from its folder (SwaggerGen Cli's partial hologram).
        /// </summary>
        DEVEL = 111,
    }

    public enum ServiceHosts
    {
        DotNet_Portable = 0,
        Self_Contained = 1,
        Self_Hosted = 2,
        Standalone = 3,
        /// <summary>
        /// Not hosted: the assembly is only read (SwaggerGen Cli's partial hologram).
        /// </summary>
        NONE = -1,
        /// <summary>
        /// Shares 0 with DotNet_Portable, so parsing or printing 0 may show either name.
        /// </summary>
        [Obsolete]
        DotNet = 0,
    }
}
