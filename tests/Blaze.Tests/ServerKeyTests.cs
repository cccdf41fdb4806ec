using Welbelio;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;
using Xunit;

namespace Lighthouse.Tests;

/// <summary>
/// The connection page's "fetch server key" button against the fixture's Lighthouse: its
/// key-only connection is refused at negotiation (it logs no one in), and the button must still
/// come back with the server's key within a few seconds, not after the 80 s negotiation timeout.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class ServerKeyTests
{
    public ServerKeyTests(LighthouseFixture fx) { }

    [Fact]
    public async Task FetchServerKey_ReturnsTheKeyQuickly()
    {
        var page = new KeyPage();
        var vm = new CreateConnectionViewModel(page, null!, Path.GetTempPath(), false) { txt_HostName = "127.0.0.1", txt_Port = LighthouseFixture.ChannelPort.ToString() };

        var fetch = vm.btn_Fetch_ServerKey_Click();
        Assert.Same(fetch, await Task.WhenAny(fetch, Task.Delay(TimeSpan.FromSeconds(15))));
        await fetch;

        Assert.Empty(page.Errors);
        Assert.False(string.IsNullOrWhiteSpace(vm.server_key));
        Assert.Equal(Welbelio.Cryptography.Asymmetric.Common.GetFingerprint(vm.server_key), vm.txt_ServerKeyFingerprint);
    }

    /// <summary>A page without a screen: the fingerprint prompt is confirmed, errors are kept.</summary>
    sealed class KeyPage : IBusyPage
    {
        public readonly List<string> Errors = new();
        public string BusyStatusMsg { get; set; } = "";
        public OperationIcons BusyOperationIcon { get; set; }
        public CancellationTokenSource BusyCancellationTokenSource { get; set; } = null!;
        public Task Initialized => Task.CompletedTask;
        public Task StartOperation() => Task.CompletedTask;
        public Task StartOperation(string Title) => Task.CompletedTask;
        public Task StartOperation(string Title, string Message) => Task.CompletedTask;
        public Task StartOperation(string Title, string Message, OperationIcons? Icon) => Task.CompletedTask;
        public Task StartOperation(string Title, string Message, OperationIcons Icon) => Task.CompletedTask;
        public Task EndOperation() => Task.CompletedTask;
        public Task ShowOperationSuccess(string Message) => Task.CompletedTask;
        public Task ShowOperationSuccess(string Title, string Message) => Task.CompletedTask;
        public Task ShowOperationWarning(string Message) => Task.CompletedTask;
        public Task ShowOperationError(string Message) { Errors.Add(Message); return Task.CompletedTask; }
        public Task ShowOperationError(Exception ex) => ShowOperationError(ex.Message);
        public Task ShowOperationError(string Title, string Message) => ShowOperationError(Message);
        public Task ShowOperationCancelled() => Task.CompletedTask;
        public Task ShowOperationCancelled(OperationCanceledException ex) => Task.CompletedTask;
        public Task ShowOperationCancelled(string Message) => Task.CompletedTask;
        public void SetOperationIcon(OperationIcons icon) { }
        public Task<bool> ShowOperationOkCancel(string message, OperationIcons operationIcon, string CancelButton = "Cancel", string OKButton = "OK", bool focusOk = true) => Task.FromResult(true);
        public IDisposable SetupOperationCustomControl(object control) => new MemoryStream();
        public Task NavigateTo(string uri, bool forceReload = false, bool replace = false) => Task.CompletedTask;
        public Task DispatchedInvokeAsync(Action workItem) { workItem(); return Task.CompletedTask; }
        public Task DispatchedInvokeAsync(Func<Task> workItem) => workItem();
    }
}
