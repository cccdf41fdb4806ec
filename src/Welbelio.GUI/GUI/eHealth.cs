namespace Welbelio.GUI;

/// <summary>
/// Defines the Health of something
/// </summary>
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public enum eHealth
{
    /// <summary>
    /// Unknown health, probably not online yet
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Offline, cached data is shown
    /// </summary>
    Offline,

    /// <summary>
    /// Something is wrong
    /// </summary>
    Unhealthy,

    /// <summary>
    /// something is partially wrong
    /// </summary>
    MediumHealth,

    /// <summary>
    /// Everying good and dandy :)
    /// </summary>
    Healthy
}
