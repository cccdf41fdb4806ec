using Xunit;

namespace Reactor.Tests;

/// <summary>
/// Lighthouse's login/RPC channel is on the fixed port 15000 (Program.4.cs), and Reactor starts
/// Kaleidoscope on its default 15010. An exclusive lock on a shared file keeps this project's
/// Reactor and the Lighthouse of tests/Lighthouse.Tests from running at the same time when
/// `dotnet test Backend.slnx` runs test projects side by side.
/// </summary>
internal static class PortLock
{
    public static async Task<IDisposable> AcquireAsync(TimeSpan timeout)
    {
        var path = Path.Combine(Path.GetTempPath(), "glow-tests-port-15000.lock");
        var until = DateTime.UtcNow + timeout;
        while (true)
        {
            try { return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
            catch (IOException) when (DateTime.UtcNow < until) { await Task.Delay(200); }
        }
    }
}

[CollectionDefinition("Reactor", DisableParallelization = true)]
public sealed class ReactorCollection { }
