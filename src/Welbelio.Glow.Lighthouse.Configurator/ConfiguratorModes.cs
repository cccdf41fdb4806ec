namespace Welbelio.Glow.Lighthouse.Configurator;

/// <summary>
/// Configurator modes selected with -mode:&lt;name&gt; (parsed case-insensitively); Normal is the default.
/// </summary>
internal enum ConfiguratorModes
{
    Normal,
    Secrets,
}
