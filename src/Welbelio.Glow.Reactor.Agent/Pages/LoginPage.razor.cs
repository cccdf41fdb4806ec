using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Transports;

namespace Welbelio.Glow.Reactor.Agent.Pages;

/// <summary>
/// The page the layout shows while the agent is not logged in (Registry.LoginPage): it logs in to
/// the Reactor's Lighthouse with the settings' address, user and password, as Blaze's login page
/// does with a connection profile, then opens the index page. A refused login shows Lighthouse's
/// message and the way to the settings page.
/// </summary>
public class LoginPage : PageBase
{
    [Inject] ITransport Transport { get; set; }

    private string ErrorMessage;

    /// <summary>
    /// The login with the agent's settings: Lighthouse's login/RPC port of a connection profile
    /// (15000) on ReactorIP, as ReactorUser with ReactorPassword. Throws with Lighthouse's message
    /// when the login is refused.
    /// </summary>
    public static async Task ConnectAsync(SPChannelConnection transport, IConnectionManager connectionManager, Properties.Settings settings, CancellationToken cancellationToken)
    {
        var desc = new ConnectionDescriptor()
        {
            Name = "Reactor",
            Hostname = settings.ReactorIP?.TrimOrNull() ?? "127.0.0.1",
            Username = settings.ReactorUser?.TrimOrNull() ?? "root",
            PasswordHash = Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(settings.ReactorPassword?.TrimOrNull() ?? "root"),
            NotificationChannelToken = Guid.CreateVersion7(),
        };
        var client = await transport.Connect(desc, null, desc.NotificationChannelToken.ToString(), cancellationToken);
        await connectionManager.ConnectAsync(desc.Id, desc.Name, client, desc.Hostname, desc.Username, cancellationToken);
    }

    protected override async Task OnInitializedAsync()
    {
        await StartOperation(null, "Connecting to reactor ...");
        try
        {
            if (Transport is not SPChannelConnection transport)
                throw new Exception("No Lighthouse transport available");
            await ConnectAsync(transport, ConnectionManager, Properties.Settings.Default, CancellationToken.None);
            NavigationManager.NavigateTo(IndexPage, true);
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
        }
        finally
        {
            await EndOperation();
        }
        MarkInitialized();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "max-width:650px; padding:10px;");
        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Typo", Typo.h5);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(c => c.AddContent(5, "Connect to Reactor")));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(6);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(c => c.AddContent(8, $"{Properties.Settings.Default.ReactorUser}@{Properties.Settings.Default.ReactorIP}")));
        builder.CloseComponent();

        if (ErrorMessage != null)
        {
            builder.OpenComponent<MudAlert>(9);
            builder.AddComponentParameter(10, "Severity", Severity.Error);
            builder.AddComponentParameter(11, "Style", "white-space:pre-line; margin:10px 0px;");
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(c => c.AddContent(13, ErrorMessage)));
            builder.CloseComponent();

            builder.OpenComponent<MudButton>(14);
            builder.AddComponentParameter(15, "Variant", Variant.Filled);
            builder.AddComponentParameter(16, "Color", Color.Primary);
            builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo(SettingsPage.BuildURI())));
            builder.AddAttribute(18, "ChildContent", (RenderFragment)(c => c.AddContent(19, "Settings")));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
