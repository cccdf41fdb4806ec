namespace Welbelio.Glow.Lighthouse.CLI;

/// <summary>
/// Process-wide state of the CLI session, read by the command handlers.
/// </summary>
internal static class Registry
{
    /// <summary>The user name this session logged in as (without any ":password" part).</summary>
    internal static string? CurrentUser;

    /// <summary>
    /// True when the command came from the program arguments; answers to the handlers' prompts
    /// are then read as plain lines from standard input, so they can be piped in.
    /// </summary>
    internal static bool IsInScriptMode;

    /// <summary>
    /// Reads one line: from standard input in script mode, else through the line editor (ReadLine
    /// package) with history. Null at the end of the input.
    /// </summary>
    internal static string? ReadLine()
        => IsInScriptMode ? Console.ReadLine() : global::System.ReadLine.Read();
}
