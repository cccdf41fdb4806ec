using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.Lighthouse.Configurator.Modes;

/// <summary>
/// Prompts for the Kaleidoscope host and then the entity auth key, as Firefly's configurator does.
/// </summary>
internal static class Normal
{
    public static void Run(Configs configs)
    {
        Console.WriteLine();

        // The dictionary ignores key case, so "host" finds the "Host" entry and other entries are kept.
        var kaleidoscopeConnectionString = configs.KaleidoscopeConnectionString
            ?.BreakToSimpleKeyValuePairDictionary(';', '=');

        var csHost = kaleidoscopeConnectionString?.TryGetOrDefault("host") ?? "auto";

        ReadLine.ClearHistory();
        if (csHost != null)
            ReadLine.AddHistory(csHost);
        // Blank input leaves the connection string unchanged.
        var newKaleidoscopeHost = ReadLine.Read($"Kaleidoscope host (current={csHost}) : ", string.Empty)?.Trim('\0').TrimOrNull();

        if (newKaleidoscopeHost != null)
        {
            if (kaleidoscopeConnectionString == null)
                configs.KaleidoscopeConnectionString = "Host=" + Program.FixValue(newKaleidoscopeHost);
            else
            {
                kaleidoscopeConnectionString["host"] = Program.FixValue(newKaleidoscopeHost);
                configs.KaleidoscopeConnectionString = string.Join(";", kaleidoscopeConnectionString.Select(kv => kv.Key + "=" + kv.Value));
            }
        }

        string? newAuthKey;
        while (true)
        {
            Console.WriteLine();
            var authKey = configs.EntityAuthKey;

            var authKeyUI = string.IsNullOrWhiteSpace(authKey) ? "none" : authKey[..Math.Min(24, authKey.Length - 1)] + "...";
            Console.Write($"Paste AuthKey (current={authKeyUI}) : ");
            newAuthKey = AuthKeyHelpers.ReadAuthKeyFromConsole();
            Console.WriteLine();
            // Blank or cancelled input keeps the stored key.
            if (newAuthKey == null)
                return;

            newAuthKey = Program.FixValue(newAuthKey);
            // "{null}" clears the key without validating it.
            if (newAuthKey == null)
                break;

            EntityAuthKey? ak;
            try
            {
                ak = EntityAuthKey.Deserialize(newAuthKey);
                if (ak == null || ak.IsValid() == false)
                {
                    Console.WriteLine("*** ERROR : Invalid entity auth key (corrupted key or missing parts)");
                    continue;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("*** ERROR : Unhandled exception caught while verifying key (" + ex.Message + ")");
                continue;
            }

            if (string.Equals(Registry.EntityType, ak.EntityType, StringComparison.OrdinalIgnoreCase) == false)
            {
                Console.WriteLine("*** ERROR : Invalid entity auth key (key must be for " + Registry.EntityType + ")");
                continue;
            }
            break;
        }
        configs.EntityAuthKey = newAuthKey;
    }
}
