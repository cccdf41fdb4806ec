// Picks the time range of historical data to show: a start and an end date. While either is
// unset the callers show live data. Written from its callers (@bind-StartDate, @bind-EndDate).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Welbelio.Glow.Blaze.Components.HistoricalData;

public class HistoricalDataSelector : ComponentBase
{
    [Parameter] public DateTime? StartDate { get; set; }
    [Parameter] public EventCallback<DateTime?> StartDateChanged { get; set; }
    [Parameter] public DateTime? EndDate { get; set; }
    [Parameter] public EventCallback<DateTime?> EndDateChanged { get; set; }

    Task SetStart(DateTime? value)
    {
        StartDate = value;
        return StartDateChanged.InvokeAsync(value);
    }

    Task SetEnd(DateTime? value)
    {
        EndDate = value;
        return EndDateChanged.InvokeAsync(value);
    }

    async Task Clear()
    {
        await SetStart(null);
        await SetEnd(null);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddComponentParameter(1, "Row", true);
        builder.AddComponentParameter(2, "AlignItems", AlignItems.Center);
        builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(b =>
        {
            b.OpenComponent<MudDatePicker>(0);
            b.AddComponentParameter(1, "Label", "From");
            b.AddComponentParameter(2, "Date", StartDate);
            b.AddComponentParameter(3, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, SetStart));
            b.AddComponentParameter(4, "MaxDate", EndDate);
            b.CloseComponent();

            b.OpenComponent<MudDatePicker>(5);
            b.AddComponentParameter(6, "Label", "To");
            b.AddComponentParameter(7, "Date", EndDate);
            b.AddComponentParameter(8, "DateChanged", EventCallback.Factory.Create<DateTime?>(this, SetEnd));
            b.AddComponentParameter(9, "MinDate", StartDate);
            b.CloseComponent();

            if (StartDate != null || EndDate != null)
            {
                b.OpenComponent<MudIconButton>(10);
                b.AddComponentParameter(11, "Icon", Icons.Material.Filled.Clear);
                b.AddComponentParameter(12, "Title", "Back to live data");
                b.AddComponentParameter(13, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Clear));
                b.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
}
