/*
 * Base for Blazor components that builds the page's view model and listens on the connection
 * manager's channel, redrawing on each incoming message or request. It forwards every busy-panel
 * call to the injected BusyPanelService. Breadcrumbs pushed by the page are tracked, so GoBack can
 * pop them instead of using browser history. The Initialized task completes only when the derived
 * page calls MarkInitialized. Dispose and DisposeAsync unregister the channel listener, run the
 * page's cleanup hooks and swallow their exceptions.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Welbelio;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Base.GUI
{
    /// <summary>
    /// For pages without a view model of their own: it supplies a NoViewModel built from the page
    /// and its connection manager.
    /// </summary>
    public abstract class PageBase : PageBase<NoViewModel>
    {
        protected override NoViewModel ConstructViewModel()
        {
            return new NoViewModel(this, ConnectionManager);
        }
    }

    public abstract class PageBase<TViewModel> : ComponentBase, IBusyPage, IDisposable, IAsyncDisposable, IChannelEventListener
        where TViewModel : ViewModelBase
    {
        /// <summary>
        /// SVG markup used both as the dashboard breadcrumb's icon and as the marker, compared by
        /// exact string equality, by which EnsureQuantumSpace finds an existing dashboard node.
        /// </summary>
        private const string DashboardMudIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M11,21H5c-1.1,0-2-0.9-2-2V5c0-1.1,0.9-2,2-2h6V21z M13,21h6c1.1,0,2-0.9,2-2v-7h-8V21z M21,10V5c0-1.1-0.9-2-2-2h-6v7H21z\"/>";

        /// <summary>
        /// Called from OnInitialized, after the injected properties are set, so implementations may
        /// use those services.
        /// </summary>
        protected abstract TViewModel ConstructViewModel();

        [Inject] protected NavigationManager NavigationManager { get; set; }
        [Inject] protected IAlertService AlertService { get; set; }
        [Inject] protected BusyPanelService BusyPanel { get; set; }
        [Inject] protected IConnectionManager ConnectionManager { get; set; }
        [Inject] protected IJSRuntime JSRuntime { get; set; }
        [Inject] protected IPlatformServices PlatformServices { get; set; }
        [Inject] protected IBreadcrumbService BreadcrumbService { get; set; }

        protected TViewModel ViewModel { get; set; }

        public string BusyStatusMsg
        {
            get => BusyPanel.Text;
            set => BusyPanel.Text = value;
        }

        public OperationIcons BusyOperationIcon
        {
            get => BusyPanel.OperationIcon;
            set => BusyPanel.OperationIcon = value;
        }

        /// <summary>
        /// The setter mirrors the value into BusyPanel.CancellationSource, which makes the panel
        /// cancellable. The panel's own Start, End and Show calls reset only the panel's copy, not
        /// this field.
        /// </summary>
        private CancellationTokenSource _BusyCancellationTokenSource;
        public CancellationTokenSource BusyCancellationTokenSource
        {
            get => _BusyCancellationTokenSource;
            set
            {
                _BusyCancellationTokenSource = value;
                BusyPanel.CancellationSource = value;
            }
        }

        public Task Initialized => initTCS.Task;

        /// <summary>
        /// True only for successful completion; the only completion in this class is the
        /// TrySetResult in MarkInitialized.
        /// </summary>
        public bool IsInitialized => Initialized.IsCompletedSuccessfully;

        /// <summary>
        /// Gates _vmhook alone; direct StateHasChanged calls elsewhere in this class ignore it.
        /// </summary>
        private bool suspendUpdates;
        /// <summary>
        /// Delegates created once in the constructor, so the same instances are reused on every
        /// call.
        /// </summary>
        private Func<Task> updater;
        private Action vmhook;
        private bool pushedBreadcrumb;

        private async Task _updater()
        {
            StateHasChanged();
        }

        /// <summary>
        /// Queues a re-render on the component's dispatcher without awaiting it, so it may be
        /// called from any thread.
        /// </summary>
        private void _vmhook()
        {
            if (!suspendUpdates)
                InvokeAsync(updater).IgnoreWarning();
        }

        /// <summary>
        /// Asynchronous continuations keep code that awaits Initialized from running inside
        /// MarkInitialized.
        /// </summary>
        private TaskCompletionSource initTCS = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        public PageBase()
        {
            updater = _updater;
            vmhook = _vmhook;
        }

        /// <summary>
        /// The view model is built first; the connection manager is then cast to IChannel to add
        /// this page as a listener, and a null manager skips the registration.
        /// </summary>
        protected override void OnInitialized()
        {
            ViewModel = ConstructViewModel();
            ((IChannel)ConnectionManager)?.AddListener(this);
        }

        /// <summary>
        /// Later calls leave the task as it is and only redraw.
        /// </summary>
        protected void MarkInitialized()
        {
            initTCS.TrySetResult();
            StateHasChanged();
        }

        /// <summary>
        /// Browser builds go through the /RefreshHelper route; other hosts reload the document
        /// through JS interop.
        /// </summary>
        public virtual async Task Refresh()
        {
            if (PlatformServices.IsBrowser)
                NavigationManager.NavigateTo("/RefreshHelper");
            else
                await JSRuntime.InvokeVoidAsync("location.reload");
        }

        Task IBusyPage.DispatchedInvokeAsync(Action workItem) => InvokeAsync(workItem);

        Task IBusyPage.DispatchedInvokeAsync(Func<Task> workItem) => InvokeAsync(workItem);

        /// <summary>
        /// Opens the quantum space and, when that succeeds, puts a dashboard breadcrumb first
        /// unless one carrying DashboardMudIcon exists or the space has no name. For QuantumSpace
        /// 42 the base URI loses any trailing slash and gets /QuantumSpace/42/Dashboard appended.
        /// </summary>
        protected async Task EnsureQuantumSpace(long QuantumSpace)
        {
            if (await ConnectionManager.OpenQuantumSpace(QuantumSpace, CancellationToken.None))
            {
                if (!BreadcrumbService.Breadcrumbs.Any(b => b.MudIcon == DashboardMudIcon) && ConnectionManager.QuantumSpaceName != null)
                {
                    BreadcrumbService.Insert(0, new BreadcrumbNode()
                    {
                        Title = "Dashboard [" + ConnectionManager.QuantumSpaceName + "]",
                        MudIcon = DashboardMudIcon,
                        Uri = NavigationManager.BaseUri.ToStringInvariant().TrimEnd('/') + $"/QuantumSpace/{QuantumSpace}/Dashboard",
                    });
                }
            }
        }

        /// <summary>
        /// With a breadcrumb pushed by this page, the top node is popped and the new current URL is
        /// opened; otherwise the browser history steps back.
        /// </summary>
        protected virtual async Task GoBack()
        {
            if (pushedBreadcrumb)
            {
                BreadcrumbService.Pop();
                NavigationManager.NavigateTo(BreadcrumbService.CurrentUrl);
            }
            else
                await JSRuntime.InvokeVoidAsync("history.back");
        }

        /// <summary>
        /// Any exception from the JS call is swallowed, so focusing is best effort.
        /// </summary>
        protected async ValueTask FocusElement(string id)
        {
            try
            {
                await JSRuntime.InvokeVoidAsync("FocusElement", id);
            }
            catch { }
        }

        /// <summary>
        /// Any exception from the JS call is swallowed, so copying is best effort.
        /// </summary>
        protected async ValueTask CopyToClipboard(string text)
        {
            try
            {
                await JSRuntime.InvokeVoidAsync("CopyToClipboard", text);
            }
            catch { }
        }

        public Task StartOperation() => BusyPanel.StartOperation();
        public Task StartOperation(string Title) => BusyPanel.StartOperation(Title);
        public Task StartOperation(string Title, string Message) => BusyPanel.StartOperation(Title, Message);
        public Task StartOperation(string Title, string Message, OperationIcons? Icon) => BusyPanel.StartOperation(Title, Message, Icon);
        public Task EndOperation() => BusyPanel.EndOperation();
        public Task ShowOperationSuccess(string Message) => BusyPanel.ShowOperationSuccess(Message);
        public Task ShowOperationSuccess(string Title, string Message) => BusyPanel.ShowOperationSuccess(Title, Message);
        public Task ShowOperationWarning(string Message) => BusyPanel.ShowOperationWarning(Message);
        public Task ShowOperationError(string Message) => BusyPanel.ShowOperationError(Message);

        /// <summary>
        /// A null exception passes a null message to the panel.
        /// </summary>
        public Task ShowOperationError(Exception ex)
        {
            DebugEx.Assert(ex, false);
            return BusyPanel.ShowOperationError(ex?.Message);
        }

        public Task ShowOperationError(string Title, string Message) => BusyPanel.ShowOperationError(Title, Message);
        public Task ShowOperationCancelled() => BusyPanel.ShowOperationCancelled();
        public Task ShowOperationCancelled(OperationCanceledException ex) => BusyPanel.ShowOperationCancelled(ex);
        public Task ShowOperationCancelled(string Message) => BusyPanel.ShowOperationCancelled(Message);
        public void SetOperationIcon(OperationIcons icon) => BusyPanel.SetOperationIcon(icon);

        public Task<bool> ShowOperationOkCancel(string message, OperationIcons operationIcon, string CancelButton = "Cancel", string OKButton = "OK", bool focusOk = true)
            => BusyPanel.ShowOperationOkCancel(message, operationIcon, CancelButton, OKButton, focusOk);

        /// <summary>A Yes/No question: the title above the message; true when the user answers Yes.</summary>
        public Task<bool> ShowMessageYesNo(string Title, string Message)
            => BusyPanel.ShowOperationOkCancel(Title + Environment.NewLine + Message, OperationIcons.Question, "No", "Yes");

        public BusyPanelService.OperationContext SetupOperationCustomControl(RenderFragment control) => BusyPanel.SetupOperationCustomControl(control);

        /// <summary>
        /// Forwards a non-nullable icon, which therefore always replaces the Loading default.
        /// </summary>
        public Task StartOperation(string Title, string Message, OperationIcons Icon) => BusyPanel.StartOperation(Title, Message, Icon);

        /// <summary>
        /// The object must be a RenderFragment or null, otherwise the cast throws
        /// InvalidCastException.
        /// </summary>
        IDisposable IBusyPage.SetupOperationCustomControl(object control) => SetupOperationCustomControl((RenderFragment)control);

        public void SuspendUpdates()
        {
            suspendUpdates = true;
        }

        public void ResumeUpdates()
        {
            suspendUpdates = false;
        }

        /// <summary>
        /// Requests a render, then yields once so the renderer can process it before the caller
        /// continues.
        /// </summary>
        protected async Task UpdateUI()
        {
            StateHasChanged();
            await Task.Yield();
        }

        /// <summary>
        /// The catch covers exceptions thrown while starting the call; a failure reported through
        /// the returned ValueTask reaches the awaiting caller instead.
        /// </summary>
        protected ValueTask<float> GetDocumentBodyWidth()
        {
            try
            {
                return JSRuntime.InvokeAsync<float>("GetDocumentBodyWidth");
            }
            catch
            {
                return new ValueTask<float>(0f);
            }
        }

        protected ValueTask<float> GetElementWidth(string elementId)
        {
            try
            {
                return JSRuntime.InvokeAsync<float>("GetElementWidth", elementId);
            }
            catch
            {
                return new ValueTask<float>(0f);
            }
        }

        /// <summary>
        /// These overloads use the current page URI as the node's Uri.
        /// </summary>
        public BreadcrumbNode PushBreadcrumb(string Title) => PushBreadcrumb(Title, null, NavigationManager.Uri, null);

        public BreadcrumbNode PushBreadcrumb(string Title, string Icon) => PushBreadcrumb(Title, Icon, NavigationManager.Uri, null);

        public BreadcrumbNode PushBreadcrumbMudIcon(string Title, string MudIcon) => PushBreadcrumb(Title, null, NavigationManager.Uri, MudIcon);

        /// <summary>
        /// Sets a single flag, so after several pushes PopBreadcrumb removes only one node.
        /// </summary>
        public BreadcrumbNode PushBreadcrumb(string Title, string Icon, string Uri, string MudIcon = null)
        {
            pushedBreadcrumb = true;
            var node = new BreadcrumbNode() { Title = Title, Icon = Icon, MudIcon = MudIcon, Uri = Uri };
            BreadcrumbService.Push(node);
            return node;
        }

        public void PopBreadcrumb()
        {
            if (pushedBreadcrumb)
            {
                pushedBreadcrumb = false;
                BreadcrumbService.Pop();
            }
        }

        /// <summary>
        /// Each channel handler queues a re-render without awaiting it; the request handlers reply
        /// with null.
        /// </summary>
        public virtual async ValueTask Handle_SystemChannel_MessageReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Message)
        {
            InvokeAsync(() => StateHasChanged()).IgnoreWarning();
        }

        public virtual async ValueTask<object> Handle_SystemChannel_RequestReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
        {
            InvokeAsync(() => StateHasChanged()).IgnoreWarning();
            return null;
        }

        public virtual async ValueTask Handle_QuantumSpace_MessageReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Message)
        {
            InvokeAsync(() => StateHasChanged()).IgnoreWarning();
        }

        public virtual async ValueTask<object> Handle_QuantumSpace_RequestReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
        {
            InvokeAsync(() => StateHasChanged()).IgnoreWarning();
            return null;
        }

        /// <summary>
        /// Navigation happens synchronously; the returned task is already complete.
        /// </summary>
        public async Task NavigateTo(string uri, bool forceReload = false, bool replace = false)
        {
            NavigationManager.NavigateTo(uri, forceReload, replace);
        }

        protected virtual void OnDispose() { }

        protected virtual ValueTask OnDisposeAsync() => default;

        /// <summary>
        /// Skips OnDisposeAsync. A garbage collection is queued on the thread pool 350 ms later and
        /// is not awaited.
        /// </summary>
        public void Dispose()
        {
            ((IChannel)ConnectionManager)?.RemoveListener(this);
            try { OnDispose(); } catch { }
            Task.Run(async () =>
            {
                await Task.Delay(350);
                GC.Collect();
            });
        }

        /// <summary>
        /// This path removes the channel listener first, like Dispose.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            ((IChannel)ConnectionManager)?.RemoveListener(this);
            try { OnDispose(); } catch { }
            // Runs after OnDispose, with its exceptions also swallowed.
            try { await OnDisposeAsync(); } catch { }
            Task.Run(async () =>
            {
                await Task.Delay(350);
                GC.Collect();
            }).IgnoreWarning();
        }
    }
}
