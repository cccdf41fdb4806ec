namespace Glow.Tests;

/// <summary>
/// Lighthouse's login/RPC channel is on the fixed port 15000 (Program.Startup.cs), and Reactor starts
/// Kaleidoscope on its default 15010. An exclusive lock on a shared file keeps the test projects that
/// start a Lighthouse (Lighthouse.Tests, Blaze.Tests, Lighthouse.Providers.Tests, Reactor.Tests), or a
/// Kaleidoscope on 15010 (Kaleidoscope.Tests' second cluster node), from running one at the same time
/// when `dotnet test Backend.slnx` runs test projects side by side.
/// </summary>
internal static class PortLock
{
    public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "glow-tests-port-15000.lock");

    public static async Task<FileStream> AcquireAsync(TimeSpan timeout)
    {
        var until = DateTime.UtcNow + timeout;
        while (true)
        {
            try { return new FileStream(Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None); }
            catch (IOException) when (DateTime.UtcNow < until) { await Task.Delay(200); }
        }
    }
}
