using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text.Json;

namespace Welbelio.Glow.Reactor.Agent.Properties;

/// <summary>
/// The agent's user settings, kept as JSON in the user's folder
/// (ApplicationData/Welbelio/Glow/Reactor Agent/settings.json). <see cref="Default"/> is loaded on first use;
/// <see cref="Save"/> writes it back. It is an ApplicationSettingsBase because PlatformServices keeps
/// its own values in it by key; the indexer serves any key from the same JSON store.
/// </summary>
public sealed class Settings : ApplicationSettingsBase {
    static readonly string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welbelio", "Glow", "Reactor Agent", "settings.json");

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

    public string ReactorIP {
        get => this[nameof(ReactorIP)] as string ?? "127.0.0.1";
        set => this[nameof(ReactorIP)] = value;
    }
    public string ReactorUser {
        get => this[nameof(ReactorUser)] as string ?? "root";
        set => this[nameof(ReactorUser)] = value;
    }
    public string ReactorPassword {
        get => this[nameof(ReactorPassword)] as string ?? "root";
        set => this[nameof(ReactorPassword)] = value;
    }
    public bool AutoLaunchAgent {
        get => this[nameof(AutoLaunchAgent)] as bool? ?? false;
        set => this[nameof(AutoLaunchAgent)] = value;
    }
    public bool HideDebuggerWindow {
        get => this[nameof(HideDebuggerWindow)] as bool? ?? false;
        set => this[nameof(HideDebuggerWindow)] = value;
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
