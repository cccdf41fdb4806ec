/*
 * Code-behind for the main layout that re-renders whenever the breadcrumb service or a connection
 * channel reports activity, and leaves the page when the connection closes. OnInitialized
 * registers the layout with the breadcrumb service, the connection manager and
 * Registry.OnDisconnected, and Dispose removes all three. Logout publishes its flags through
 * Registry before disconnecting, then waits for the Disconnected page. Context-menu actions copy
 * the current URL to the clipboard or navigate to one read from it.
 */
using BlazorContextMenu;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio.Glow.Base;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Services.Authorization;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Blaze.Shared;

public partial class MainLayout : IBreadcrumbUpdateListener, IChannelEventListener, IDisposable
{
    private bool _drawerOpen;

    [Inject] protected IJSRuntime JSRuntime { get; set; }
    [Inject] private IConnectionManager ConnectionManager { get; set; } = null;
    [Inject] protected NavigationManager NavigationManager { get; set; }
    [Inject] private AppAuthenticationStateProvider authenticationStateProvider { get; set; }
    [Inject] private IBreadcrumbService BreadcrumbService { get; set; }

    [Inject] protected BusyPanelService BusyPanel { get; set; } = null;
    [Inject] private IPlatformServices PlatformServices { get; set; }
    [Inject] protected IAlertService AlertService { get; set; }

    /// <summary>
    /// A missing ConnectionInfo counts as zero incidents, so the flag is false rather than
    /// throwing.
    /// </summary>
    private bool hasAdminIncidents => (Registry.ConnectionInfo?.AdminIncidents ?? 0) > 0;
    private bool hasUserIncidents => (Registry.ConnectionInfo?.UserIncidents ?? 0) > 0;

    private void DrawerToggle()
    {
        _drawerOpen = !_drawerOpen;

    }
    protected override void OnInitialized()
    {
        base.OnInitialized();
        BreadcrumbService?.AddListener(this);
        ConnectionManager?.AddListener(this);
        Registry.OnDisconnected += ShowDisconnectedPage;
    }

    /// <summary>
    /// Raised by the connection's close handler, off the renderer's context: shows the
    /// Disconnected page, which ends a requested logout or tells of a lost connection.
    /// </summary>
    private void ShowDisconnectedPage()
    {
        InvokeAsync(() => NavigationManager.NavigateTo("/Disconnected")).IgnoreWarning();
    }

    private async Task btn_Logout_Click()
    {
        await BusyPanel.StartOperation("LOG OUT", "Logging out...");

        try
        {
            // RunContinuationsAsynchronously keeps whoever completes this task from running the
            // rest of the logout inline on its own thread.
            var pageDisconnectedTask = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

            // Both values are set before DisconnectAsync, so they are already in place if closing
            // the connection raises OnDisconnected.
            Registry.LogoutRequested = true;
            Registry.PageDisconnectedShown = pageDisconnectedTask;

            // Any disconnect failure is swallowed, so the auth refresh and the wait still run.
            try { await ConnectionManager.DisconnectAsync(); } catch { }
            authenticationStateProvider.NotififyAuthChanged();
            this.StateHasChanged();

            // Waits for the Disconnected page signal, bounded by TimeoutAfter with
            // TimespanEx.Seconds_5, then pauses briefly before clearing the shared task.
            await pageDisconnectedTask.Task.TimeoutAfter(TimespanEx.Seconds_5);
            await Task.Delay(150);

            Registry.PageDisconnectedShown = null;
        }
        finally
        {
            // Runs even if the wait throws, so the busy panel started above is always closed.
            await BusyPanel.EndOperation();
        }
    }

    void IBreadcrumbUpdateListener.StateHasChanged()
    {
        InvokeAsync(() =>
        {
            this.StateHasChanged();
        });
    }

    public void Dispose()
    {
        BreadcrumbService?.RemoveListener(this);
        ConnectionManager?.RemoveListener(this);
        // Undoes each registration made in OnInitialized, so a disposed layout gets no further
        // callbacks.
        Registry.OnDisconnected -= ShowDisconnectedPage;
    }

    public async ValueTask Handle_SystemChannel_MessageReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        // InvokeAsync moves the re-render onto the renderer's dispatcher, where StateHasChanged
        // must run; this method itself completes without awaiting it.
        InvokeAsync(() =>
        {
            this.StateHasChanged();
        }).IgnoreWarning();
    }

    public async ValueTask<object> Handle_SystemChannel_RequestReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
    {
        InvokeAsync(() =>
        {
            this.StateHasChanged();
        }).IgnoreWarning();
        // Requests get null back; the layout only refreshes and supplies no reply content.
        return null;
    }

    public async ValueTask Handle_QuantumSpace_MessageReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Message)
    {
        InvokeAsync(() =>
        {
            this.StateHasChanged();
        }).IgnoreWarning();
    }

    public async ValueTask<object> Handle_QuantumSpace_RequestReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken)
    {
        InvokeAsync(() =>
        {
            this.StateHasChanged();
        }).IgnoreWarning();
        return null;
    }

    private async Task ctx_GetUrl_Click()
    {
        try
        {
            var url = NavigationManager.Uri;
            // For example, the current address is passed through EncodeBlazeUrlForClipboard before
            // the CopyToClipboard JavaScript function receives it.
            url = BlazeHelpers.EncodeBlazeUrlForClipboard(url);

            await JSRuntime.InvokeVoidAsync("CopyToClipboard", url);
            AlertService.Info("Permalink copied to clipboard!", true);
        }
        catch (Exception ex)
        {
            AlertService.Error("Could not copy url to clipboard : " + ex.Message, true);
        }
    }
    private async Task ctx_SetUrl_Click()
    {
        try
        {
            var url = await JSRuntime.InvokeAsync<string>("ReadFromClipboard");

            // Decoding is applied only outside the browser; in the browser the clipboard text is
            // used as read.
            if (!PlatformServices.IsBrowser) { url = BlazeHelpers.DecodeBlazeUrlFromClipboard(url); }

            // A null result returns before the navigation state is reset.
            if (url == null) { return; }

            await BlazeHelpers.ResetNavigation(BreadcrumbService);
            // The second argument is forceLoad, so outside the browser the page is fully reloaded.
            NavigationManager.NavigateTo(url, !PlatformServices.IsBrowser);
        }
        catch (Exception ex)
        {
            AlertService.Error("Could not get url from clipboard : " + ex.Message, true);
        }
    }
}
