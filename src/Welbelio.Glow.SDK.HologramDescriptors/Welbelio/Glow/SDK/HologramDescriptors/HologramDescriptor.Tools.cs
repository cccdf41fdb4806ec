/*
 * Maps ServiceBuilds values to display text: a short hyphenated tag and a longer readable label.
 * Both switches cover the same ten values and fall back to a text holding the enum's ToString for
 * anything else.
 */
namespace Welbelio.Glow.SDK.HologramDescriptors;

public static class Tools {
	/// <summary>
	/// For example Linux_x64 gives "linux-x64", while a value outside the list, such as a cast
	/// integer 99, gives "Unknown (value:99)".
	/// </summary>
	public static string ServiceBuild_UI_str(Firefly.ServiceBuilds build) {
		return build switch {
			Firefly.ServiceBuilds.AnyCpu => "any-cpu",
			Firefly.ServiceBuilds.Win_AnyCpu => "win-any",
			Firefly.ServiceBuilds.Win_x86 => "win-x86",
			Firefly.ServiceBuilds.Win_x64 => "win-x64",
			Firefly.ServiceBuilds.Linux_AnyCpu => "linux-any",
			Firefly.ServiceBuilds.Linux_x86 => "linux-x86",
			Firefly.ServiceBuilds.Linux_x64 => "linux-x64",
			Firefly.ServiceBuilds.Linux_Arm64 => "linux-arm64",
			Firefly.ServiceBuilds.Browser_Any => "browser-any",
			Firefly.ServiceBuilds.Browser_Wasm => "browser-wasm",
			_ => "Unknown (value:" + build.ToString() + ")",
		};
	}

    /// <summary>
    /// A build added to ServiceBuild_UI_str must be added here too, or it shows as Unknown in the
    /// long form.
    /// </summary>
    public static string ServiceBuild_UI_longStr(Firefly.ServiceBuilds build) {
        return build switch {
            Firefly.ServiceBuilds.AnyCpu => "Any CPU",
            Firefly.ServiceBuilds.Win_AnyCpu => "Windows portable",
            Firefly.ServiceBuilds.Win_x86 => "Windows x86 32-bit",
            Firefly.ServiceBuilds.Win_x64 => "Windows amd64 64-bit",
			Firefly.ServiceBuilds.Linux_AnyCpu => "Linux portable",
			Firefly.ServiceBuilds.Linux_x86 => "Linux x86 32-bit",
			Firefly.ServiceBuilds.Linux_x64 => "Linux amd64 64-bit",
			Firefly.ServiceBuilds.Linux_Arm64 => "Linux arm64 64-bit",
			Firefly.ServiceBuilds.Browser_Any => "Browser",
			Firefly.ServiceBuilds.Browser_Wasm => "Browser Web-Assembly",
			_ => "Unknown (value:" + build.ToString() + ")",
        };
    }

}
