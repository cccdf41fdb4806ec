namespace Welbelio.Glow.SDK;

/// <summary>
/// Flags of an incident report: whom Lighthouse pushes it to (AllowUsers, AllowQSpace,
/// NonBroadcast), where it comes from (QuantumSpace, System, User: Blaze's incident pages) and what
/// it carries. Lighthouse sets the source and its audience when it stores the incident: a space's
/// incident reaches the space's users, a user's incident that user, a system incident the users
/// who manage alerts.
/// </summary>
[Flags]
public enum IncidentFlags
{
    None = 0,

    /// <summary>
    /// Pushed to the users who manage alerts.
    /// </summary>
    AllowUsers = 1 << 0,

    /// <summary>
    /// Pushed to the users who manage alerts and the space's owner and users.
    /// </summary>
    AllowQSpace = 1 << 1,

    /// <summary>
    /// Pushed to the incident's target user only.
    /// </summary>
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
    /// A system incident (no space, no target user).
    /// </summary>
    System = 1 << 5,

    /// <summary>
    /// A quantum space's incident.
    /// </summary>
    QuantumSpace = 1 << 6,

    /// <summary>
    /// A user's incident (no space).
    /// </summary>
    User = 1 << 7,
}
