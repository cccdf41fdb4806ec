using System.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging.Abstractions;
using Welbelio;
using Welbelio.Glow.Base.Blaze;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Dekstop.Blazor;
using Welbelio.Glow.Blaze;
using Welbelio.Glow.Blaze.Transports;
using Xunit;
using AdminUsers = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Users;
using QuantumSpaces = Welbelio.Glow.Base.Blaze.ViewModels.Pages.QuantumSpaces;
using Roles = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Roles;

namespace Lighthouse.Tests;

/// <summary>
/// Blaze against the fixture's Lighthouse, through what its pages use: the login page's path
/// (a connection profile, SPChannelConnection.Connect, ConnectionManager.ConnectAsync), the admin
/// users pages' view models and the quantum space create/edit page's view model, with the
/// ConnectionManager as the pages' channel.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class BlazeTests
{
    readonly LighthouseFixture fx;

    public BlazeTests(LighthouseFixture fx) => this.fx = fx;

    [Fact]
    public async Task LoginWithProfile_ConnectsAndReadsTheUsersRole()
    {
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);

        Assert.True(manager.IsConnected);
        Assert.Equal("Administrator", Registry.ConnectionInfo.UserRole);
        Assert.False(string.IsNullOrEmpty(Registry.ConnectionInfo.LighthouseVersionStr));
    }

    [Fact]
    public async Task AdminUsers_CreateThenList_AndLoginWithWrongPasswordIsRefused()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);

        var add = new AdminUsers.AddViewModel(page, manager);
        await add.LoadAsync();
        add.UserName = "blaze_user";
        add.Name = "Blaze User";
        add.Password1 = add.Password2 = "Blaze-Pass-1234";
        Assert.True(await add.btn_Save_Click(0), string.Join(" / ", page.Errors));

        // the form's check: no user name, nothing is sent
        var empty = new AdminUsers.AddViewModel(page, manager);
        await empty.LoadAsync();
        Assert.False(await empty.btn_Save_Click(0));
        Assert.Contains("Invalid Key name", page.Errors);

        var list = new AdminUsers.MainViewModel(page, manager);
        await list.UpdateUsers();
        Assert.Contains(list.Users_Filtered, u => u.Model.Username == "blaze_user" && u.Model.Name == "Blaze User");

        var refused = await Assert.ThrowsAnyAsync<Exception>(() => loginAsync("blaze_user", "not-the-password"));
        Assert.Contains("Could not connect to Lighthouse", refused.Message);
    }

    [Fact]
    public async Task QuantumSpace_CreateThenEdit()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);

        var create = new QuantumSpaces.CreateEditViewModel(page, manager, true, false) { Owner = LighthouseFixture.AdminUsername };
        await create.LoadAsync(null);
        create.txt_qSpaceName = "BlazeSpace";
        create.txt_qSpaceDescription = "made by a test";
        Assert.True(await create.btn_StepFinal_Click(), string.Join(" / ", page.Errors));

        var id = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces.Values.Single(q => q.Name == "BlazeSpace").Id;
        var edit = new QuantumSpaces.CreateEditViewModel(page, manager, false, false);
        await edit.LoadAsync(id);
        Assert.Equal("BlazeSpace", edit.txt_qSpaceName);
        edit.txt_qSpaceDescription = "edited by a test";
        Assert.True(await edit.btn_StepFinal_Click(), string.Join(" / ", page.Errors));

        var reloaded = new QuantumSpaces.CreateEditViewModel(page, manager, false, false);
        await reloaded.LoadAsync(id);
        Assert.Equal("edited by a test", reloaded.txt_qSpaceDescription);
    }

    /// <summary>A quantum space role saved from its edit page keeps its state machine permissions.</summary>
    [Fact]
    public async Task QuantumSpaceRole_EditKeepsStateMachinePermissions()
    {
        var page = new TestPage();
        var manager = await loginAsync(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword);
        var qs = Welbelio.Glow.Lighthouse.Registry.QuantumSpaces2.TryGetOrDefault("default", null)!;
        Assert.True(await manager.OpenQuantumSpace(qs.Id, CancellationToken.None));

        var name = "role" + Guid.NewGuid().ToString("N")[..8];
        var add = new Roles.AddViewModel(page, manager) { Name = name };
        Assert.True(await add.btn_Save_Click(), string.Join(" / ", page.Errors));
        var list = new Roles.MainViewModel(page, manager);
        await list.LoadAsync();
        var id = list.Roles_Filtered.Single(r => r.Name == name).Id;

        var edit = new Roles.EditViewModel(page, manager, id);
        await edit.LoadAsync();
        edit.chk_App_AppStateMachine_List = edit.chk_App_AppStateMachine_View = true;
        edit.chk_App_AppStateMachine_Delete = false;
        Assert.True(await edit.btn_Save_Click(), string.Join(" / ", page.Errors));

        var reloaded = new Roles.EditViewModel(page, manager, id);
        await reloaded.LoadAsync();
        Assert.Equal((true, true, false), (reloaded.chk_App_AppStateMachine_List, reloaded.chk_App_AppStateMachine_View, reloaded.chk_App_AppStateMachine_Delete));
    }

    /// <summary>The login page's Connect: the profile's transport connects, the manager takes it.</summary>
    internal static async Task<ConnectionManager> loginAsync(string username, string password)
    {
        var platform = new PlatformServices(new TestSettings());
        var transport = new SPChannelConnection(platform, NoopCloudAccountService.Instance);
        var manager = new ConnectionManager(NullLogger<ConnectionManager>.Instance, new TestNavigationManager(), transport, platform);
        var desc = new ConnectionDescriptor
        {
            Name = "test",
            Hostname = "127.0.0.1",
            Port = LighthouseFixture.ChannelPort,
            Username = username,
            PasswordHash = Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(password),
            UseSSL = false,
            NotificationChannelToken = Guid.CreateVersion7(),
        };
        var client = await transport.Connect(desc, null!, desc.NotificationChannelToken.ToString(), CancellationToken.None);
        await manager.ConnectAsync(desc.Id, desc.Name, client!, desc.Hostname, desc.Username, CancellationToken.None);
        return manager;
    }

    sealed class TestSettings : ApplicationSettingsBase
    {
        readonly Dictionary<string, object?> values = new();
        public override object? this[string propertyName]
        {
            get => values.GetValueOrDefault(propertyName);
            set => values[propertyName] = value;
        }
        public override void Save() { }
    }

    sealed class TestNavigationManager : NavigationManager
    {
        public TestNavigationManager() => Initialize("http://127.0.0.1/", "http://127.0.0.1/");
        protected override void NavigateToCore(string uri, NavigationOptions options) { }
    }

    /// <summary>A page without a screen: prompts are answered OK, errors are kept.</summary>
    internal sealed class TestPage : IBusyPage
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
