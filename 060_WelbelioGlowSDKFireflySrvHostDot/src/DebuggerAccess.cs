// Lets the FireflySrv debugger (032) and the Reactor debugger (047) set the host's state and run the service in its own process
// (Welbelio.Glow.Debugger.FireflySrv's Program.2.cs sets Program's fields and calls LoadService).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Welbelio.Glow.Debugger.FireflySrv")]
[assembly: InternalsVisibleTo("Welbelio.Glow.Reactor.Debugger")]
