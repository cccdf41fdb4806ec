using System.Globalization;

namespace Welbelio.Glow.Lighthouse.Configurator;

// Written for this project (the configurator pattern of the Firefly and Reactor configurators calls Helpers.Enforce_ENUS_Culture, which no
// referenced project declares).
internal static class Helpers
{
    /// <summary>
    /// Fixes the process culture to en-US so number and date text does not depend on the machine locale.
    /// </summary>
    public static void Enforce_ENUS_Culture()
    {
        var culture = CultureInfo.GetCultureInfo("en-US");
        CultureInfo.DefaultThreadCurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentUICulture = culture;
        CultureInfo.CurrentCulture = culture;
        CultureInfo.CurrentUICulture = culture;
    }
}
