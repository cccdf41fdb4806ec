/*
 * Hands the process entry point straight to the SDK's Main, passing the arguments along and
 * returning its result unchanged.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

namespace Welbelio.Glow.Firefly.SrvHost;

[EditorBrowsable(EditorBrowsableState.Never)]
internal static class Program
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    static Task<int> Main(string[] args)
    {
        // The integer produced by this returned task becomes the process exit code.
        return Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.Main(args);
    }
}
