using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Welbelio.Glow.Base.GUI.Components;

/// <summary>
/// The alert strip the layouts put above the page (&lt;Alert /&gt;): it shows what IAlertService
/// raises, newest last. An alert with AutoClose goes away after AutoCloseDelay ms (3000 when not
/// given); one without a message (IAlertService.Clear) removes the alert with its Id, or all of
/// them when the Id is null.
/// </summary>
public class Alert : ComponentBase, IDisposable
{
    [Inject] IAlertService AlertService { get; set; }

    readonly List<Welbelio.Glow.Base.GUI.Alert> alerts = new();

    protected override void OnInitialized() => AlertService.OnAlert += onAlert;

    public void Dispose() => AlertService.OnAlert -= onAlert;

    void onAlert(Welbelio.Glow.Base.GUI.Alert alert)
    {
        _ = InvokeAsync(async () =>
        {
            if (alert.Message == null)
            {
                alerts.RemoveAll(a => alert.Id == null || a.Id == alert.Id);
                StateHasChanged();
                return;
            }
            alerts.Add(alert);
            StateHasChanged();
            if (alert.AutoClose)
            {
                await Task.Delay(alert.AutoCloseDelay ?? 3000);
                alerts.Remove(alert);
                StateHasChanged();
            }
        });
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        foreach (var alert in alerts)
        {
            builder.OpenComponent<MudAlert>(0);
            builder.SetKey(alert);
            builder.AddComponentParameter(1, "Severity", alert.Type switch
            {
                AlertType.Success => Severity.Success,
                AlertType.Error => Severity.Error,
                AlertType.Warning => Severity.Warning,
                _ => Severity.Info
            });
            builder.AddComponentParameter(2, "ShowCloseIcon", true);
            builder.AddComponentParameter(3, "CloseIconClicked", EventCallback.Factory.Create<MudAlert>(this, () => alerts.Remove(alert)));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(b => b.AddContent(5, alert.Message)));
            builder.CloseComponent();
        }
    }
}
