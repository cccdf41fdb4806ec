using Welbelio.Glow.SDK.Fiber;
using Xunit;
using FileSync = Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;
using DProgram = Welbelio.Glow.Reactor.Debugger.Program;
using DRegistry = Welbelio.Glow.Reactor.Debugger.Registry;

namespace Reactor.Tests;

/// <summary>
/// The Reactor Debugger serves a service's files to the Reactor's Prism on its file bus:
/// Program maps the service's folder ("wwwroot\\index.html" keys, as the hologram names them) and
/// the file-bus entry point answers a FileSync request with the file's bytes, only to Prism.
/// </summary>
[Collection("Reactor")]
public sealed class DebuggerTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "reactor-debugger-tests-" + Guid.NewGuid().ToString("N"));

    public DebuggerTests()
    {
        Directory.CreateDirectory(Path.Combine(dir, "wwwroot", "css"));
        File.WriteAllText(Path.Combine(dir, "wwwroot", "css", "site.css"), "body { color: #123; }");
        DRegistry.StaticFileProvider = DProgram.createFileProvider(dir);
    }

    public void Dispose()
    {
        try { Directory.Delete(dir, true); } catch { }
    }

    static Task<FiberMsg?> fileSync(string filename, string fromEntityType)
    {
        var req = new FileSync.GetFileRequest { ServiceName = "exampleservice", Filename = filename };
        req.SetEntityId("PR-TEST");
        req.SetEntityType(fromEntityType);
        return Welbelio.Glow.Reactor.Debugger.FileBusHandlers.Bus.OnRx(null!, req, default, null!);
    }

    [Fact]
    public async Task FileSync_answers_prism_with_the_file_bytes()
    {
        var rsp = Assert.IsType<FileSync.GetFileResponse>(Assert.IsType<FiberMsgpack>(await fileSync("wwwroot\\css\\site.css", "Prism")).Message);
        Assert.Equal(200, rsp.StatusCode);
        Assert.Equal("body { color: #123; }", System.Text.Encoding.UTF8.GetString(rsp.FileData!));
    }

    [Fact]
    public async Task FileSync_refuses_other_entities_and_unknown_files()
    {
        Assert.Equal(403, Assert.IsType<FileSync.GetFileResponse>(await fileSync("wwwroot\\css\\site.css", "Firefly")).StatusCode);
        Assert.Equal(404, Assert.IsType<FileSync.GetFileResponse>(await fileSync("wwwroot\\css\\none.css", "Prism")).StatusCode);
    }
}
