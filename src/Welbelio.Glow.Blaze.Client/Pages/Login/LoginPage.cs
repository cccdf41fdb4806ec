using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Login;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Transports;

namespace Welbelio.Glow.Blaze.Pages.Login;

/// <summary>
/// The page shown while no Lighthouse is connected (Registry.LoginPage): asks for the master
/// password first when the database has one, lists the stored connection profiles and connects to
/// the one picked, or leads to creating or importing a profile.
/// </summary>
public class LoginPage : PageBase<MainViewModel> {
    [Inject] ITransport Transport { get; set; }

    protected override MainViewModel ConstructViewModel() => new(this, ConnectionManager);

    protected override async Task OnInitializedAsync() {
        if( Registry.HasMasterPassword && string.IsNullOrEmpty(Registry.MasterPassword) ) {
            NavigationManager.NavigateTo(MasterPasswordPage.BuildURI());
            return;
        }
        await StartOperation();
        try {
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
            MarkInitialized();
        }
        catch( Exception ex ) {
            await ShowOperationError(ex.Message);
        }
        finally {
            await EndOperation();
        }
    }

    async Task Connect(ConnectionDescriptor desc) {
        await StartOperation();
        try {
            if( Transport is not SPChannelConnection transport )
                throw new Exception("No Lighthouse transport available");
            var client = await transport.Connect(desc, null, desc.NotificationChannelToken.ToString(), CancellationToken.None);
            await ConnectionManager.ConnectAsync(desc.Id, desc.Name, client, desc.Hostname, desc.Username, CancellationToken.None);
            NavigationManager.NavigateTo(Registry.IndexPage, true);
        }
        catch( Exception ex ) {
            await ShowOperationError(ex.Message);
        }
        finally {
            await EndOperation();
        }
    }

    /// <summary>The edit page takes the profile (and its directory) from CreateConnectionPage's statics.</summary>
    void Edit(ConnectionDescriptor desc) {
        CreateConnectionPage.s_EditingConnection = desc;
        CreateConnectionPage.s_CurrentDirectory = desc.Directory;
        NavigationManager.NavigateTo(CreateConnectionPage.BuildURI(desc.Id));
    }

    void Create() {
        CreateConnectionPage.s_EditingConnection = null;
        CreateConnectionPage.s_CurrentDirectory = ViewModel?.Directory;
        NavigationManager.NavigateTo(CreateConnectionPage.BuildURI());
    }

    async Task Delete(ConnectionDescriptor desc) {
        await StartOperation();
        try {
            if( !await ShowOperationOkCancel($"Are you sure you want to delete connection profile '{desc.Name}'?", OperationIcons.Question, OKButton: "Delete!") )
                return;
            if( !await CreateConnectionViewModel.Delete(desc.Id) )
                throw new Exception("Could not delete connection profile");
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
        }
        catch( Exception ex ) {
            await ShowOperationError(ex.Message);
        }
        finally {
            await EndOperation();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder) {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "max-width:650px; padding:4px;");
        builder.OpenComponent<MudText>(2);
        builder.AddComponentParameter(3, "Typo", Typo.h5);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(c => c.AddContent(5, "Connect to Lighthouse")));
        builder.CloseComponent();

        foreach( var desc in ViewModel?.Connections ?? [] ) {
            if( desc.IsDirectory )
                continue;
            builder.OpenComponent<MudButton>(6);
            builder.SetKey(desc);
            builder.AddComponentParameter(7, "Variant", Variant.Outlined);
            builder.AddComponentParameter(8, "FullWidth", true);
            builder.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Connect(desc)));
            builder.AddAttribute(10, "ChildContent", (RenderFragment)(c => c.AddContent(11, $"{desc.Name} ({desc.Username}@{desc.HostnameTruncated})")));
            builder.CloseComponent();
            builder.OpenComponent<MudButton>(20);
            builder.SetKey(("edit", desc));
            builder.AddComponentParameter(21, "Size", Size.Small);
            builder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Edit(desc)));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(c => c.AddContent(24, "Edit")));
            builder.CloseComponent();
            builder.OpenComponent<MudButton>(25);
            builder.SetKey(("delete", desc));
            builder.AddComponentParameter(26, "Size", Size.Small);
            builder.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Delete(desc)));
            builder.AddAttribute(28, "ChildContent", (RenderFragment)(c => c.AddContent(29, "Delete")));
            builder.CloseComponent();
        }

        builder.OpenComponent<MudButton>(12);
        builder.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Create));
        builder.AddAttribute(14, "ChildContent", (RenderFragment)(c => c.AddContent(15, "Create connection profile")));
        builder.CloseComponent();
        builder.OpenComponent<MudButton>(16);
        builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => NavigationManager.NavigateTo(ImportFromQR.BuildURI())));
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(c => c.AddContent(19, "Import from QR code")));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
