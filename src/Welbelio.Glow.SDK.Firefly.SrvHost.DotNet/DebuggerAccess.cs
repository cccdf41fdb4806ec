// Lets the FireflySrv debugger and the Reactor debugger set the host's state and run the service in its own process
// (Welbelio.Glow.Debugger.FireflySrv's Program.Main.cs sets Program's fields and calls LoadService).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Welbelio.Glow.Debugger.FireflySrv")]
[assembly: InternalsVisibleTo("Welbelio.Glow.Reactor.Debugger")]
