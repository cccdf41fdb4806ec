using System.Text;

namespace Welbelio.Glow.Lighthouse.Configurator;

// Written for this project, as in Welbelio.Glow.Firefly.Configurator, for Modes/Normal.
internal static class AuthKeyHelpers
{
    /// <summary>
    /// Reads a pasted auth key from the console, key by key when interactive so a long key is not cut at the
    /// terminal's line limit. Returns the trimmed key, or null when input is cancelled (Escape, end of input)
    /// or left blank, so the caller keeps the stored key.
    /// </summary>
    public static string? ReadAuthKeyFromConsole()
    {
        if (Console.IsInputRedirected)
            return Console.ReadLine()?.Trim().TrimOrNull();

        var sb = new StringBuilder();
        while (true)
        {
            var key = Console.ReadKey(true);
            if (key.Key == ConsoleKey.Escape) return null;
            if (key.Key == ConsoleKey.Enter) break;
            if (key.Key == ConsoleKey.Backspace)
            {
                if (sb.Length > 0) { sb.Length--; Console.Write("\b \b"); }
                continue;
            }
            if (key.KeyChar == '\0' || char.IsControl(key.KeyChar)) continue;
            sb.Append(key.KeyChar);
            Console.Write(key.KeyChar);
        }
        return sb.ToString().Trim().TrimOrNull();
    }
}
