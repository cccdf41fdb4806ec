using System.Text;
using Welbelio.Glow.Base;
using Welbelio.Glow.Lighthouse.CLI.CommandHandlers;
using Welbelio.Glow.Lighthouse.CLI.CommandHandlers.QuantumSpace;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;
using Welbelio.Tools;

namespace Welbelio.Glow.Lighthouse.CLI;

/// <summary>
/// Lighthouse command line: logs in to a Lighthouse and runs the typed commands over its main
/// channel, at a prompt or (script mode) one command given in the arguments.
/// </summary>
internal static class Program
{
    /// <summary>The Lighthouse connection the handlers use.</summary>
    internal static Client client;
    internal static AsyncChannelBase mainChannel;

    const int DefaultPort = 15000;

    delegate Task CommandHandler(string? param_line, List<string> param, Dictionary<string, string> named_param);

    /// <summary>The command words (lower case) and the handler each runs.</summary>
    static readonly Dictionary<string, CommandHandler> Commands = new()
    {
        ["user add"] = User.Add,
        ["user remove"] = User.Remove,
        ["user enable"] = User.Enable,
        ["user disable"] = User.Disable,
        ["user resetpassword"] = User.ResetPassword,
        ["user list"] = User.List,
        ["user ssh_key_add"] = User.Ssh_Key_Add,
        ["qspace create"] = Operations.Create,
        ["qspace delete"] = Operations.Delete,
        ["qspace enable"] = Operations.Enable,
        ["qspace disable"] = Operations.Disable,
        ["qspace maintenance_enable"] = Operations.MaintenanceEnable,
        ["qspace maintenance_disable"] = Operations.MaintenanceDisable,
        ["qspace deployments_enable"] = Operations.DeploymentsEnable,
        ["qspace deployments_disable"] = Operations.DeploymentsDisable,
        ["qspace authkey add"] = ServiceAuthKeys.Add,
        ["qspace authkey list"] = ServiceAuthKeys.List,
        ["qspace authkey delete"] = ServiceAuthKeys.Delete,
    };

    /// <summary>Options of the connection itself; they are not passed on to a command.</summary>
    static readonly string[] ConnectionOptions = ["-user:", "-password:", "-publicKey:"];

    internal static async Task<int> Main(string[] args)
    {
        var (options, _) = args.ParseCommandLineArgumentsToParameterDictionary();
        var commandTokens = args.Where(a => !ConnectionOptions.Any(o => a.StartsWith(o, StringComparison.OrdinalIgnoreCase))).ToList();
        var hostArg = commandTokens.FirstOrDefault(a => !a.StartsWith('-'));
        if (hostArg is null || hostArg is "help" or "/?")
        {
            PrintUsage();
            return 0;
        }
        commandTokens.Remove(hostArg);

        // A command in the arguments, or input from a pipe, reads every answer as a plain line.
        Registry.IsInScriptMode = commandTokens.Count > 0 || Console.IsInputRedirected;

        // Help needs no connection.
        if (commandTokens.Count > 0 && (commandTokens[0] is "help" || commandTokens[^1] is "--help" or "/?"))
        {
            await RunCommand(commandTokens);
            return 0;
        }

        if (!await Connect(hostArg, options))
            return 1;

        try
        {
            // Script mode: the exit code tells whether the one command succeeded.
            if (commandTokens.Count > 0)
                return await RunCommand(commandTokens) ? 0 : 1;
            else
                await RunInteractive(hostArg);
        }
        finally
        {
            await client.DisposeAsyncSafe();
        }
        return 0;
    }

    /// <summary>Logs in through Base's LighthouseConnectionHelper and keeps the main channel.</summary>
    static async Task<bool> Connect(string hostArg, Dictionary<string, string> options)
    {
        var hostAndPort = Network.GetHostAndPort(hostArg, DefaultPort);
        if (hostAndPort is null)
        {
            Console.WriteLine($"*** ERROR : Invalid host '{hostArg}'");
            return false;
        }

        var username = options.TryGetOrDefault("user")?.TrimOrNull();
        if (username is null)
        {
            Console.Write("Username : ");
            username = Registry.ReadLine()?.TrimOrNull();
            if (username is null)
            {
                Console.WriteLine("*** ERROR : Invalid username");
                return false;
            }
        }

        // Without a password (and no "user:password"), piped input gives it as a line; at a
        // console the connection helper asks for it masked.
        var passwordHash = API.Internal.Lighthouse.Helpers.PasswordHash(options.TryGetOrDefault("password"));
        if (passwordHash is null && username.RightOf(":") is null && Console.IsInputRedirected)
        {
            Console.Write("Password : ");
            passwordHash = API.Internal.Lighthouse.Helpers.PasswordHash(Registry.ReadLine()?.TrimOrNull());
        }

        var (host, port) = hostAndPort.Value;
        Console.WriteLine($"Connecting to Lighthouse {host}:{port} ...");
        var error = new AsyncRef<string>();
        var connection = await LighthouseConnectionHelper.StartLighthouseConnection(host, port, SecurityModes.RSA_AES, username, passwordHash,
            passwordHash is null, options.TryGetOrDefault("publicKey")?.TrimOrNull(), false, CancellationToken.None, error).ConfigureAwait(false);
        if (connection is null)
        {
            Console.WriteLine("*** ERROR : Could not connect to Lighthouse" + error.Value.WrapIfNotNull(" ( ", " )"));
            return false;
        }

        client = (Client)connection;
        mainChannel = client.MainChannel;
        Registry.CurrentUser = username.LeftOf(":");
        Console.WriteLine($"Connected as {Registry.CurrentUser}.");
        return true;
    }

    /// <summary>Reads commands at a prompt until 'exit' or the end of the input.</summary>
    static async Task RunInteractive(string hostArg)
    {
        Console.WriteLine("Type 'help' for the commands, 'exit' to quit.");
        global::System.ReadLine.HistoryEnabled = true;
        while (true)
        {
            Console.Write($"{Registry.CurrentUser}@{hostArg}> ");
            var line = Registry.ReadLine();
            if (line is null)
                break;

            var tokens = SplitCommandLine(line);
            if (tokens.Count == 0)
                continue;
            if (tokens[0] is "exit" or "quit")
                break;

            await RunCommand(tokens);
        }
    }

    /// <summary>
    /// Runs the command the leading words name (the longest match) with the rest as its
    /// arguments: positional ones, named ones (-name[:value]) and the raw line. False when the
    /// command is unknown, throws, or ends on an "*** ERROR" line (the handlers print one and
    /// return on every failure; an error they asked again after does not count).
    /// </summary>
    static async Task<bool> RunCommand(List<string> tokens)
    {
        var words = tokens.Select(t => t.ToLowerInvariant()).ToList();
        if (words[0] is "help" or "?")
        {
            PrintCommands();
            return true;
        }

        for (int n = Math.Min(3, words.Count); n > 0; n--)
        {
            if (!Commands.TryGetValue(string.Join(" ", words.Take(n)), out var handler))
                continue;

            var rest = tokens.Skip(n).ToArray();
            var (named_param, param) = rest.ParseCommandLineArgumentsToParameterDictionary();
            var output = Console.Out;
            var watcher = new LastLineWriter(output);
            Console.SetOut(watcher);
            watcher.CommandFlow.Value = true;
            try
            {
                await handler(string.Join(" ", rest).TrimOrNull(), param, named_param);
            }
            catch (Exception ex)
            {
                Console.WriteLine("*** ERROR : " + ex.Message);
            }
            finally
            {
                Console.SetOut(output);
            }
            return watcher.LastLine?.StartsWith("*** ERROR") != true;
        }

        Console.WriteLine($"*** ERROR : Unknown command '{string.Join(" ", tokens)}'. Type 'help' for the commands.");
        return false;
    }

    /// <summary>
    /// Passes the output on and keeps the last non-blank line the command wrote (its own flow,
    /// CommandFlow set; not the connection's log lines from other threads).
    /// </summary>
    sealed class LastLineWriter(TextWriter inner) : TextWriter
    {
        readonly StringBuilder line = new();
        public readonly AsyncLocal<bool> CommandFlow = new();
        public string? LastLine { get; private set; }
        public override Encoding Encoding => inner.Encoding;

        public override void Write(char value)
        {
            inner.Write(value);
            if (!CommandFlow.Value)
                return;
            if (value == '\n')
            {
                if (!string.IsNullOrWhiteSpace(line.ToString()))
                    LastLine = line.ToString().Trim();
                line.Clear();
            }
            else
                line.Append(value);
        }

        public override void Flush() => inner.Flush();
    }

    /// <summary>Splits a typed line at spaces; double quotes keep spaces inside one argument.</summary>
    static List<string> SplitCommandLine(string line)
    {
        var tokens = new List<string>();
        var current = new StringBuilder();
        bool inQuotes = false, hasToken = false;
        foreach (var c in line)
        {
            if (c == '"')
            {
                inQuotes = !inQuotes;
                hasToken = true;
            }
            else if (char.IsWhiteSpace(c) && !inQuotes)
            {
                if (hasToken)
                    tokens.Add(current.ToString());
                current.Clear();
                hasToken = false;
            }
            else
            {
                current.Append(c);
                hasToken = true;
            }
        }
        if (hasToken)
            tokens.Add(current.ToString());
        return tokens;
    }

    static void PrintUsage()
    {
        Console.WriteLine("Syntax : Welbelio.Glow.Lighthouse.CLI <host>[:<port>] [-user:<name>] [-password:<password>] [-publicKey:<key>] [<command> [<arguments>]]");
        Console.WriteLine("");
        Console.WriteLine("Parameters :");
        Console.WriteLine("    host - the Lighthouse host name or IP (the port defaults to " + DefaultPort + ")");
        Console.WriteLine("    user - the user to log in as (asked for when not given; 'name:password' is accepted)");
        Console.WriteLine("    password - the user's password (asked for when not given)");
        Console.WriteLine("    publicKey - the Lighthouse's public key (needed unless the host is 127.0.0.1/localhost or the user is root)");
        Console.WriteLine("    command - run this one command and exit (script mode: its questions are answered from standard input);");
        Console.WriteLine("              without a command an interactive prompt opens.");
        Console.WriteLine("");
        PrintCommands();
    }

    static void PrintCommands()
    {
        Console.WriteLine("Commands :");
        foreach (var command in Commands.Keys)
            Console.WriteLine("    " + command);
        Console.WriteLine("    help");
        Console.WriteLine("    exit");
        Console.WriteLine("Type '<command> --help' for a command's arguments.");
    }
}
