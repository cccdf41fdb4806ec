using System.Globalization;

namespace Welbelio.Glow.Base;

// Written for this project: Welbelio.Glow.Base.Helpers (project Welbelio.Glow.Base) is not referenced here and
// does not declare it; only the member Program calls.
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
