using System.Globalization;

namespace Welbelio.Glow.Base;

// Written for the servers (036, 041, 068 call Welbelio.Glow.Base.Helpers.Enforce_ENUS_Culture, which nothing
// declared); only the member they call.
public static class Helpers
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
