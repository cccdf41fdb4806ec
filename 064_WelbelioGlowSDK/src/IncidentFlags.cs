namespace Welbelio.Glow.SDK;

/// <summary>
/// Flags of an incident report: who may see it, whether it is broadcast, and what it carries.
/// </summary>
[Flags]
public enum IncidentFlags
{
    None = 0,

    /// <summary>
    /// Visible to users (a user incident).
    /// </summary>
    AllowUsers = 1 << 0,
    User = AllowUsers,

    /// <summary>
    /// Visible in its quantum space (a quantum space incident).
    /// </summary>
    AllowQSpace = 1 << 1,
    QuantumSpace = AllowQSpace,

    NonBroadcast = 1 << 2,

    EntitySpecific = 1 << 3,
    IsEntitySpecific = EntitySpecific,

    /// <summary>
    /// The incident carries an exception.
    /// </summary>
    HasException = 1 << 4,
    IsSystemError = HasException,
    Exception = HasException,

    /// <summary>
    /// A system incident.
    /// </summary>
    System = 1 << 5,
}
