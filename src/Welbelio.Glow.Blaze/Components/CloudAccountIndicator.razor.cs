/*
 * Renders a cloud-account control: a login button while no session is known, otherwise a drop-down
 * menu labelled with the account's user name. OnInitializedAsync reads the session state and two
 * boolean settings into public properties, and BuildRenderTree chooses its branch and menu entries
 * from those properties alone. Each menu action runs inside a busy-panel operation: StartOperation
 * comes first, any exception is shown through ShowOperationError, and EndOperation always runs
 * last in finally. Login and connection sync end with a forced page reload, logout only clears the
 * flag, and the two toggles flip a flag and write it back to platform configuration.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Welbelio.Glow.Base.GUI;
using System;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Welbelio.VFSharp;
using Microsoft.Extensions.Logging;
using System.Net.Http.Json;
using Welbelio.Glow.API;
using System.Net.Http;
using System.Threading;

namespace Welbelio.Glow.Blaze.Components
{
    public class CloudAccountIndicator : ComponentBase
    {
        #region Icons

        /// <summary>
        /// Inline SVG markup passed as the Icon or StartIcon parameter of MudBlazor components,
        /// held as constant strings rather than resource paths.
        /// </summary>
        private const string CloudIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96z\"/>";
        private const string PersonIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 12c2.21 0 4-1.79 4-4s-1.79-4-4-4-4 1.79-4 4 1.79 4 4 4zm0 2c-2.67 0-8 1.34-8 4v2h16v-2c0-2.66-5.33-4-8-4z\"/>";
        private const string CloudSyncIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M21.5,14.98c-0.02,0-0.03,0-0.05,0.01C21.2,13.3,19.76,12,18,12c-1.4,0-2.6,0.83-3.16,2.02C13.26,14.1,12,15.4,12,17 c0,1.66,1.34,3,3,3l6.5-0.02c1.38,0,2.5-1.12,2.5-2.5S22.88,14.98,21.5,14.98z M10,4.26v2.09C7.67,7.18,6,9.39,6,12 c0,1.77,0.78,3.34,2,4.44V14h2v6H4v-2h2.73C5.06,16.54,4,14.4,4,12C4,8.27,6.55,5.15,10,4.26z M20,6h-2.73 c1.43,1.26,2.41,3.01,2.66,5l-2.02,0C17.68,9.64,16.98,8.45,16,7.56V10h-2V4h6V6z\"/></g></g>";
        private const string LinkIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3.9 12c0-1.71 1.39-3.1 3.1-3.1h4V7H7c-2.76 0-5 2.24-5 5s2.24 5 5 5h4v-1.9H7c-1.71 0-3.1-1.39-3.1-3.1zM8 13h8v-2H8v2zm9-6h-4v1.9h4c1.71 0 3.1 1.39 3.1 3.1s-1.39 3.1-3.1 3.1h-4V17h4c2.76 0 5-2.24 5-5s-2.24-5-5-5z\"/>";
        private const string LinkOffIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M17 7h-4v1.9h4c1.71 0 3.1 1.39 3.1 3.1 0 1.43-.98 2.63-2.31 2.98l1.46 1.46C20.88 15.61 22 13.95 22 12c0-2.76-2.24-5-5-5zm-1 4h-2.19l2 2H16zM2 4.27l3.11 3.11C3.29 8.12 2 9.91 2 12c0 2.76 2.24 5 5 5h4v-1.9H7c-1.71 0-3.1-1.39-3.1-3.1 0-1.59 1.21-2.9 2.76-3.07L8.73 11H8v2h2.73L13 15.27V17h1.73l4.01 4L20 19.74 3.27 3 2 4.27z\"/><path d=\"M0 24V0\" fill=\"none\"/>";
        private const string KeyIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M21,10h-8.35C11.83,7.67,9.61,6,7,6c-3.31,0-6,2.69-6,6s2.69,6,6,6c2.61,0,4.83-1.67,5.65-4H13l2,2l2-2l2,2l4-4.04L21,10z M7,15c-1.65,0-3-1.35-3-3c0-1.65,1.35-3,3-3s3,1.35,3,3C10,13.65,8.65,15,7,15z\"/></g>";
        private const string KeyOffIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M16.91,14.09L17,14l2,2l4-4.04L21,10h-8.17L16.91,14.09z M3.98,6.81C2.2,7.85,1,9.79,1,12c0,3.31,2.69,6,6,6 c2.21,0,4.15-1.2,5.18-2.99l7.59,7.59l1.41-1.41L2.81,2.81L1.39,4.22L3.98,6.81z M9.91,12.74C9.58,14.03,8.4,15,7,15 c-1.65,0-3-1.35-3-3c0-1.4,0.97-2.58,2.26-2.91L9.91,12.74z\"/></g>";
        private const string LogoutIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17 7l-1.41 1.41L18.17 11H8v2h10.17l-2.58 2.58L17 17l5-5zM4 5h8V3H4c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h8v-2H4V5z\"/>";

        #endregion Icons

        #region Private Properties

        [Inject] ILogger<CloudAccountIndicator> logger { get; set; }
        [Inject] private IAlertService AlertService { get; set; }
        [Inject] Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; }
        [Inject] private Welbelio.Glow.Base.GUI.BusyPanelService BusyPanel { get; set; }
        [Inject] private ICloudAccountService CloudAccountService { get; set; }
        [Inject] private Welbelio.Glow.Base.GUI.IPlatformServices PlatformServices { get; set; }

        #endregion Private Properties

        #region Public Properties

        /// <summary>
        /// Read from the service on every access, so each render shows whatever name the service
        /// holds at that moment.
        /// </summary>
        public string UserName => CloudAccountService.Username;
        /// <summary>
        /// Set by initialization and by the login and logout handlers, and BuildRenderTree branches
        /// on it.
        /// </summary>
        public bool IsLoggedIn { get; set; }
        public bool IsAutoLinkEnabled { get; set; }
        public bool IsSyncCredentialsEnabled { get; set; }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Synchronous initialization does nothing, and all setup happens in OnInitializedAsync.
        /// </summary>
        protected override void OnInitialized() { }

        protected override async Task OnInitializedAsync()
        {
            // Blazor renders once as soon as this first await yields, so the login button can
            // appear briefly before an existing session is detected.
            IsLoggedIn = await CloudAccountService.CheckSession();
            // The await binds tighter than ??, so a null result with no stored value becomes
            // false.
            IsAutoLinkEnabled = await PlatformServices.ReadConfigurationBool("auto_link_account") ?? false;
            IsSyncCredentialsEnabled = await PlatformServices.ReadConfigurationBool("sync_credentials") ?? false;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "cab_container");
            // Blazor CSS isolation attribute, which lets the component's scoped stylesheet match
            // this element and the span inside the login button.
            builder.AddAttribute(2, "b-3wlygc9bqi");

            if (IsLoggedIn)
            {
                // account menu
                builder.OpenComponent<MudMenu>(3);
                builder.AddComponentParameter(4, "StartIcon", CloudIcon);
                builder.AddComponentParameter(5, "Label", UserName);
                builder.AddComponentParameter(6, "Style", "padding: 0px 10px; white-space: nowrap;");
                // The menu opens on a left click on its label.
                builder.AddComponentParameter(7, "ActivationEvent", MouseEvent.LeftClick);
                builder.AddAttribute(8, "ChildContent", (RenderFragment)renderAccountMenu);
                builder.CloseComponent();
            }
            else
            {
                // login button
                builder.OpenComponent<MudButton>(9);
                builder.AddComponentParameter(10, "StartIcon", CloudIcon);
                builder.AddComponentParameter(11, "Color", Color.Inherit);
                builder.AddComponentParameter(12, "Variant", Variant.Text);
                builder.AddComponentParameter(13, "Style", "padding: 4px 20px; white-space: nowrap;");
                builder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Login_Click));
                builder.AddAttribute(15, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(0, "<span b-3wlygc9bqi>Log in</span>")));
                builder.CloseComponent();
            }

            builder.CloseElement();
        }

        #endregion Protected Methods

        #region Private Methods

        private void renderAccountMenu(RenderTreeBuilder builder)
        {
            // The greeting item gets no click handler and no title, so addMenuItem leaves out both
            // parameters.
            addMenuItem(builder, 0, PersonIcon, null, null, content =>
            {
                content.AddContent(0, "Hello, ");
                content.AddContent(1, UserName);
            });
            builder.AddMarkupContent(1, "\r\n            ");
            addMenuItem(builder, 2, CloudSyncIcon, btn_SyncConnections_Click, null, textContent("Sync connection profiles"));

            // Enabled and disabled variants use different sequence numbers, so the renderer treats
            // a toggle as replacing one item with another rather than updating parameters in
            // place.
            if (IsAutoLinkEnabled)
                addMenuItem(builder, 3, LinkIcon, btn_AutoLoginToggle_Click, "Link lighthouse account to cloud account when logging in", textContent("Auto-Link Account (Enabled)"));
            else
                addMenuItem(builder, 4, LinkOffIcon, btn_AutoLoginToggle_Click, "Link lighthouse account to cloud account when logging in", textContent("Auto-Link Account (Disabled)"));

            if (IsSyncCredentialsEnabled)
                addMenuItem(builder, 5, KeyIcon, btn_SyncCredentialsToggle_Click, "Store credentials (like password hashes) in cloud account", textContent("Sync Credentials (Enabled)"));
            else
                addMenuItem(builder, 6, KeyOffIcon, btn_SyncCredentialsToggle_Click, "Store credentials (like password hashes) in cloud account", textContent("Sync Credentials (Disabled)"));

            addMenuItem(builder, 7, LogoutIcon, btn_Logout_Click, null, textContent("Log out"));
        }

        private void addMenuItem(RenderTreeBuilder builder, int sequence, string icon, Func<Task> onClick, string title, RenderFragment childContent)
        {
            // Wrapping each item in a region gives it its own sequence scope, so the inner numbers
            // 0 to 4 can repeat for every item without clashing.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudMenuItem>(0);
            builder.AddComponentParameter(1, "Icon", icon);
            if (onClick != null)
                builder.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            if (title != null)
                builder.AddComponentParameter(3, "title", title);
            builder.AddAttribute(4, "ChildContent", childContent);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// AddContent writes a text node, so the label is HTML-encoded rather than parsed as
        /// markup.
        /// </summary>
        private static RenderFragment textContent(string text) => content => content.AddContent(0, text);

        private async Task btn_Login_Click()
        {
            await BusyPanel.StartOperation("CLOUD ACCOUNT", "Connecting to your glow account ...");

            // Handing the source to the busy panel lets the panel cancel the login in progress.
            // The using declaration disposes it when the method returns, after the finally block
            // has ended the operation.
            using var tcs = BusyPanel.CancellationSource = new CancellationTokenSource();

            try
            {
                // let user login via browser
                await CloudAccountService.Login(tcs.Token);

                // The session is checked again rather than assumed, so IsLoggedIn reflects what
                // the service reports after the browser login.
                IsLoggedIn = await CloudAccountService.CheckSession();

                // forceLoad true reloads the whole page at the current address, so every part of
                // the app starts again with the new session.
                NavigationManager.NavigateTo(NavigationManager.Uri, true);
            }
            catch (Exception ex)
            {
                // Any exception from the login, the session check or the navigation lands here,
                // and only its message is shown.
                await BusyPanel.ShowOperationError(ex.Message);
            }
            finally
            {
                await BusyPanel.EndOperation();
            }
        }

        private async Task btn_SyncConnections_Click()
        {
            await BusyPanel.StartOperation("CLOUD ACCOUNT", "Synchronizing connections with cloud ...");

            using var tcs = BusyPanel.CancellationSource = new CancellationTokenSource();

            try
            {
                // Same cancellable pattern as login, with the token taken from the source shared
                // with the busy panel.
                await CloudAccountService.SyncConnections(tcs.Token);

                // The forced reload runs only after a successful sync, so a failure skips it and
                // leaves the page as it was.
                NavigationManager.NavigateTo(NavigationManager.Uri, true);
            }
            catch (Exception ex)
            {
                await BusyPanel.ShowOperationError(ex.Message);
            }
            finally
            {
                await BusyPanel.EndOperation();
            }
        }

        private async Task btn_Logout_Click()
        {
            await BusyPanel.StartOperation("CLOUD ACCOUNT", "Logging out from your glow account ...");

            try
            {
                await CloudAccountService.Logout();
                // Cleared only after Logout returns without throwing, so on failure the account
                // menu stays visible.
                IsLoggedIn = false;

                // we don't reload the page as different singletons and other platform parts might still rely on current auth state right now
            }
            catch (Exception ex)
            {
                await BusyPanel.ShowOperationError(ex.Message);
            }
            finally
            {
                await BusyPanel.EndOperation();
            }
        }

        private async Task btn_AutoLoginToggle_Click()
        {
            await BusyPanel.StartOperation("CLOUD ACCOUNT", "Toggling auto-link behavior..");

            try
            {
                // The flag flips before the write, so if the write throws, the flipped value stays
                // in memory while the error is shown.
                IsAutoLinkEnabled = !IsAutoLinkEnabled;
                // Written under the same key that OnInitializedAsync reads, so the choice survives
                // the next initialization.
                await PlatformServices.WriteConfiguration("auto_link_account", IsAutoLinkEnabled);
            }
            catch (Exception ex)
            {
                await BusyPanel.ShowOperationError(ex.Message);
            }
            finally
            {
                await BusyPanel.EndOperation();
            }
        }

        private async Task btn_SyncCredentialsToggle_Click()
        {
            await BusyPanel.StartOperation("CLOUD ACCOUNT", "Toggling sync-credentials behavior..");

            try
            {
                // Follows the same flip-then-persist order as the auto-link toggle, under the
                // sync_credentials key.
                IsSyncCredentialsEnabled = !IsSyncCredentialsEnabled;
                await PlatformServices.WriteConfiguration("sync_credentials", IsSyncCredentialsEnabled);
            }
            catch (Exception ex)
            {
                await BusyPanel.ShowOperationError(ex.Message);
            }
            finally
            {
                // EndOperation runs in finally so the busy panel closes whether the write
                // succeeded or failed.
                await BusyPanel.EndOperation();
            }
        }

        #endregion Private Methods
    }
}
