using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components.OrphanRayInspector;
using ViewModels = Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Services;

namespace Welbelio.Glow.Reactor.Agent.Pages;

/// <summary>
/// The agent's start page (Registry.IndexPage): the Reactor's quantum spaces (kept in
/// AgentRegistry.QuantumSpaces by id and QuantumSpaces2 by name), the services of the chosen one
/// with "[ ALL ]" first, and the console logs of the chosen service, or of all of them: the output
/// of the services the Reactor runs, debugged ones among them, whose debugger hides its own console.
/// The chosen space and service stay in AgentRegistry (SelectedQSpaceId, SelectedService).
/// </summary>
[Authorize]
[Route("/Agent/")]
public class Index : PageBase<ViewModels.MainViewModel>
{
    private const string SectionStyle = "border-width:1px; border-color:#888; border-radius:10px; padding:10px; margin:6px 0px;";

    public static string BuildURI() => BlazorHelpers.BuildUri(new object[] { "Agent" });

    protected override ViewModels.MainViewModel ConstructViewModel() => new ViewModels.MainViewModel(this, ConnectionManager);

    protected override async Task OnInitializedAsync()
    {
        await StartOperation(null, "Fetching qSpaces...");
        try
        {
            var spaces = new QSpaceSelectorViewModel(this, ConnectionManager);
            await spaces.UpdateQuantumSpaces();

            AgentRegistry.QuantumSpaces.Clear();
            AgentRegistry.QuantumSpaces2.Clear();
            foreach (var space in spaces.qSpaceList.Items)
            {
                var info = new AgentRegistry.QuantumSpaceInfo() { Id = space.Id, Name = space.Name, DomainPrefix = space.CleanDomains?.FirstOrDefault() };
                AgentRegistry.QuantumSpaces[info.Id] = info;
                AgentRegistry.QuantumSpaces2[info.Name] = info;
            }

            // the space chosen before, else the Reactor's default space (the one the debugger
            // attaches services to), else the first
            var selected = AgentRegistry.SelectedQSpaceId is long id && AgentRegistry.QuantumSpaces.ContainsKey(id)
                ? id
                : (spaces.qSpaceList.Items.FirstOrDefault(s => s.IsDefault) ?? spaces.qSpaceList.Items.FirstOrDefault())?.Id;
            if (selected != null)
                await OpenSpace(selected.Value);

            MarkInitialized();
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
        }
        finally
        {
            await EndOperation();
        }
    }

    private async Task OpenSpace(long id)
    {
        AgentRegistry.SelectedQSpaceId = id;
        await ConnectionManager.OpenQuantumSpace(id, CancellationToken.None);
        await ViewModel.UpdateServices();
        if (AgentRegistry.SelectedService != AgentRegistry.ALLServices && !ViewModel.Services_Filtered.Any(s => s.Model.Name == AgentRegistry.SelectedService))
            AgentRegistry.SelectedService = AgentRegistry.ALLServices;
    }

    private async Task Space_Click(long id)
    {
        await StartOperation(null, "Opening qSpace...");
        try
        {
            await OpenSpace(id);
        }
        catch (Exception e)
        {
            await ShowOperationError(e);
        }
        finally
        {
            await EndOperation();
        }
    }

    private Task Service_Click(string name)
    {
        AgentRegistry.SelectedService = name;
        return Task.CompletedTask;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "style", "padding:10px;");

        // page header
        builder.OpenComponent<MudStack>(2);
        builder.AddComponentParameter(3, "Row", true);
        builder.AddComponentParameter(4, "Spacing", 2);
        builder.AddComponentParameter(5, "AlignItems", (AlignItems?)AlignItems.Center);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)RenderTitle);
        builder.CloseComponent();

        // the spaces
        OpenSection(builder, 7, "Quantum spaces");
        foreach (var space in AgentRegistry.QuantumSpaces.Values.OrderBy(s => s.Id))
            AddChoice(builder, 11, space.DomainPrefix == null ? space.Name : $"{space.Name} ({space.DomainPrefix})", space.Id == AgentRegistry.ActiveQuantumSpace?.Id, () => Space_Click(space.Id));
        builder.CloseElement();

        // the services of the open space
        var active = AgentRegistry.ActiveQuantumSpace;
        if (active != null)
        {
            OpenSection(builder, 18, "Services of " + active.Name);
            AddChoice(builder, 22, AgentRegistry.ALLServices, AgentRegistry.SelectedService == AgentRegistry.ALLServices, () => Service_Click(AgentRegistry.ALLServices));
            foreach (var service in ViewModel.Services_Filtered)
            {
                var name = service.Model.Name;
                AddChoice(builder, 29, name, AgentRegistry.SelectedService == name, () => Service_Click(name));
            }
            builder.CloseElement();

            // what the chosen ones have: their console logs
            builder.OpenComponent<Inspector>(36);
            builder.SetKey((active.Id, AgentRegistry.SelectedService));
            builder.AddComponentParameter(37, "BusyPage", this);
            builder.AddComponentParameter(38, "Channel", ConnectionManager);
            builder.AddComponentParameter(39, "ServiceName", AgentRegistry.SelectedService == AgentRegistry.ALLServices ? null : AgentRegistry.SelectedService);
            builder.AddComponentParameter(40, "TopOffset", 330);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    private void RenderTitle(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(41, "<h1 class=\"page_title\">Reactor Agent</h1>");
        builder.OpenComponent<MudSpacer>(42);
        builder.CloseComponent();
        builder.OpenComponent<MudText>(43);
        builder.AddAttribute(44, "ChildContent", (RenderFragment)(c => c.AddContent(45, $"{Welbelio.Glow.Blaze.Registry.UserName}@{Welbelio.Glow.Blaze.Registry.ConnectionInfo.Hostname}")));
        builder.CloseComponent();
        builder.OpenComponent<MudIconButton>(46);
        builder.AddComponentParameter(47, "Icon", Icons.Material.Filled.Settings);
        builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigationManager.NavigateTo(SettingsPage.BuildURI())));
        builder.AddAttribute(49, "title", "Settings");
        builder.CloseComponent();
    }

    private static void OpenSection(RenderTreeBuilder builder, int sequence, string title)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "style", SectionStyle);
        builder.AddMarkupContent(sequence + 2, "<span style=\"color: #d5daff;\"> " + System.Net.WebUtility.HtmlEncode(title) + " : </span>");
    }

    private void AddChoice(RenderTreeBuilder builder, int sequence, string text, bool selected, Func<Task> onClick)
    {
        builder.OpenComponent<MudButton>(sequence);
        builder.AddComponentParameter(sequence + 1, "Variant", selected ? Variant.Filled : Variant.Outlined);
        builder.AddComponentParameter(sequence + 2, "Color", Color.Primary);
        builder.AddComponentParameter(sequence + 3, "Style", "margin:4px;");
        builder.AddComponentParameter(sequence + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddAttribute(sequence + 5, "ChildContent", (RenderFragment)(c => c.AddContent(sequence + 6, text)));
        builder.CloseComponent();
    }
}
