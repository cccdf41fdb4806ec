namespace Welbelio.Glow.SDK;

/// <summary>
/// Kind of a quantum space (serialized as Int32): a development space logs verbosely and sends
/// server timings, a production space does not. The code base names the two kinds in several
/// ways; the extra names are the same values.
/// </summary>
public enum QuantumSpaceTypes
{
    NONE = 0,
    Unknown = NONE,

    Development = 1,
    Lively = Development,
    Standard = Development,
    Regular = Development,
    Firefly = Development,

    Production = 2,
    Live = Production,
}

/// <summary>
/// How personal data (IP addresses, e-mails, phone and card numbers) is written to the logs.
/// </summary>
public enum PIIHandlingModes
{
    /// <summary>
    /// Written as it is.
    /// </summary>
    Off = 0,
    NoProcessing = Off,

    /// <summary>
    /// Replaced by a short hash.
    /// </summary>
    Hash = 1,
    Sha128 = Hash,

    /// <summary>
    /// First and last three characters kept, the middle masked.
    /// </summary>
    Prefix3And5PlainText = 2,
    Custom30 = Prefix3And5PlainText,

    /// <summary>
    /// First and last three characters kept, the middle replaced by its hash.
    /// </summary>
    Prefix3Plus3PlusPrefix3Hashed = 3,
    Custom20 = Prefix3Plus3PlusPrefix3Hashed,

    /// <summary>
    /// Masked entirely.
    /// </summary>
    Delete = 4,
}

/// <summary>
/// How a rate-limit policy is enforced (serialized as Int32).
/// </summary>
public enum RateLimitEnforcementModes
{
}

/// <summary>
/// What a rate-limit policy partitions its counters by (serialized as Int32).
/// </summary>
[Flags]
public enum RateLimitPartitionKeySources
{
    IP = 1 << 0,
    JWT_Claims = 1 << 1,
}

/// <summary>
/// Where an action parameter's value comes from (serialized as Int32).
/// </summary>
public enum ModelBindingSources
{
    None = 0,

    Body = 1,
    BodyWithContentType = Body,

    Query = 2,
    Header = 3,
    Form = 4,

    Files = 5,
    File = Files,
    FormFile = Files,

    Cookie = 6,

    /// <summary>
    /// Route (path) values.
    /// </summary>
    Path = 7,
    Params = Path,

    Services = 8,

    AppFeatures = 9,
    AppFeatureFlags = AppFeatures,
    AppFeatureFlag = AppFeatures,

    Custom = 10,
}
