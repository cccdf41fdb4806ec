using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.EntityViewers
{
    /// <summary>
    /// The layout shared by the entity viewers: a diagnostics tab with the entity's state and a
    /// logs tab with the service selector, the console and its buttons.
    /// </summary>
    public abstract partial class EntityViewerPageBase<TVM>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", BlazorHelpers.GetEntityIcon(EntityType, true));
            builder.AddComponentParameter(2, "Title", EntityType + " [" + (ViewModel?.EntityName ?? EntityId) + "]");
            builder.CloseComponent();

            builder.OpenComponent<MudTabs>(3);
            builder.AddComponentParameter(4, "Elevation", 2);
            builder.AddComponentParameter(5, "ActivePanelIndex", activePanelIndex);
            builder.AddComponentParameter(6, "ActivePanelIndexChanged", EventCallback.Factory.Create<int>(this, (int value) => activePanelIndex = value));
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(tabs =>
            {
                if (panelIndex_Logs < panelIndex_Diagnostics)
                {
                    BuildLogsPanel(tabs, 0);
                    BuildDiagnosticsPanel(tabs, 1);
                }
                else
                {
                    BuildDiagnosticsPanel(tabs, 0);
                    BuildLogsPanel(tabs, 1);
                }
            }));
            builder.CloseComponent();
        }

        private void BuildDiagnosticsPanel(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTabPanel>(0);
            builder.AddComponentParameter(1, "Text", "Diagnostics");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudText>(0);
                content.AddComponentParameter(1, "ChildContent", (RenderFragment)(b => b.AddContent(0,
                    "Id: " + EntityId
                    + " | " + (ViewModel?.IsOnline == true ? "Online" : "Offline")
                    + (ViewModel?.IsSuspended == true ? " (suspended)" : "")
                    + " | Deployment " + ViewModel?.DeploymentId
                    + " | Tunnel " + (ViewModel?.IsTunnelConnected == true ? "connected" : "not connected"))));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void BuildLogsPanel(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTabPanel>(0);
            builder.AddComponentParameter(1, "Text", "Logs");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudSelect<EntityViewerViewModelBase.ServiceMV>>(0);
                content.AddComponentParameter(1, "Label", "Service");
                content.AddComponentParameter(2, "Value", SelectedLoggingServiceModel);
                content.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<EntityViewerViewModelBase.ServiceMV>(this, (EntityViewerViewModelBase.ServiceMV value) => SelectedLoggingServiceModel = value));
                content.AddComponentParameter(4, "ToStringFunc", new Func<EntityViewerViewModelBase.ServiceMV, string>(s => s?.Name));
                content.AddComponentParameter(5, "ChildContent", (RenderFragment)(items =>
                {
                    foreach (var service in ViewModel?.Services ?? new List<EntityViewerViewModelBase.ServiceMV>())
                    {
                        items.OpenComponent<MudSelectItem<EntityViewerViewModelBase.ServiceMV>>(0);
                        items.SetKey(service);
                        items.AddComponentParameter(1, "Value", service);
                        items.CloseComponent();
                    }
                }));
                content.CloseComponent();

                content.OpenComponent<MudButton>(6);
                content.AddComponentParameter(7, "Variant", Variant.Outlined);
                content.AddComponentParameter(8, "Class", "ma-2");
                content.AddComponentParameter(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Log_Mark_Click));
                content.AddComponentParameter(10, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Mark")));
                content.CloseComponent();

                content.OpenComponent<MudButton>(11);
                content.AddComponentParameter(12, "Variant", Variant.Outlined);
                content.AddComponentParameter(13, "Class", "ma-2");
                content.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Log_DownloadAll_Click));
                content.AddComponentParameter(15, "ChildContent", (RenderFragment)(b => b.AddContent(0, "Download All")));
                content.CloseComponent();

                content.OpenComponent<ConsoleLogsViewerPresenter>(16);
                content.AddComponentParameter(17, "ConsoleLogsViewer", txtLog);
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
