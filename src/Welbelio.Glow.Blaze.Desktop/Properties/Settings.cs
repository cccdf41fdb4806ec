using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text.Json;

namespace Welbelio.Glow.Blaze.Properties;

/// <summary>
/// The application's user settings, kept as JSON in the user's folder
/// (ApplicationData/Welbelio/Glow/Blaze/settings.json). <see cref="Default"/> is loaded on first use;
/// <see cref="Save"/> writes it back. It is an ApplicationSettingsBase because PlatformServices keeps
/// its own values in it by key; the indexer serves any key from the same JSON store.
/// </summary>
public sealed class Settings : ApplicationSettingsBase {
    static readonly string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welbelio", "Glow", "Blaze", "settings.json");

    static Settings _default;
    public static Settings Default => _default ??= new Settings();

    readonly Dictionary<string, object> values = new();

    Settings() {
        try {
            if( File.Exists(path) ) {
                var stored = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
                foreach( var (key, e) in stored ?? new() )
                    values[key] = e.ValueKind switch {
                        JsonValueKind.True => true,
                        JsonValueKind.False => false,
                        JsonValueKind.Number => e.TryGetInt32(out int i) ? i : e.GetDouble(),
                        JsonValueKind.String => e.GetString(),
                        _ => null
                    };
            }
        }
        catch( Exception e ) {
            // Program deletes the named file when the settings cannot be read.
            throw new ConfigurationErrorsException("Could not read settings", e, path, 0);
        }
    }

    public override object this[string propertyName] {
        get => values.TryGetValue(propertyName, out object v) ? v : null;
        set => values[propertyName] = value;
    }

    public override void Save() {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, JsonSerializer.Serialize(values));
    }

    public DateTime last_update_check {
        get => this[nameof(last_update_check)] is string s && DateTime.TryParse(s, null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime d) ? d : default;
        set => this[nameof(last_update_check)] = value.ToString("O");
    }
    public int Startup_Width {
        get => this[nameof(Startup_Width)] as int? ?? 0;
        set => this[nameof(Startup_Width)] = value;
    }
    public int Startup_Height {
        get => this[nameof(Startup_Height)] as int? ?? 0;
        set => this[nameof(Startup_Height)] = value;
    }
    public bool Startup_Maximized {
        get => this[nameof(Startup_Maximized)] as bool? ?? false;
        set => this[nameof(Startup_Maximized)] = value;
    }
}
