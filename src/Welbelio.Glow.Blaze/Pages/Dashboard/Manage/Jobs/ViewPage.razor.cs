/*
 * Shows one job's run history and lets the user jump to its edit page. Initialization mirrors the
 * list page: it sets up the quantum space from the route, pushes a "View" breadcrumb, then has
 * ViewViewModel, built with JobId, load the job; failures are reported and send the user back. The
 * render tree lists each entry of Model.Logs with its start time, result code, duration and
 * message. It adds small icon buttons only for entries that carry exception text or result data.
 * Those buttons open dialogs through the injected IDialogService, and errors inside them go to
 * DebugEx.Assert rather than escaping the click.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Manage.Jobs;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components;
using Welbelio.Glow.Blaze.Components;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Jobs;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Manage/Jobs/{JobId:long}/View")]
public class ViewPage : PageBase<ViewViewModel>
{
    /// <summary>
    /// Segments match the Route template in order, with jobId placed before "View".
    /// </summary>
    public static string BuildURI(long QuantumSpace, long jobId)
    {
        return BlazorHelpers.BuildUri("QuantumSpace", QuantumSpace, "Dashboard", "Manage" , "Jobs", jobId, "View");
    }
    
    [Inject] private ILogger<ViewPage> logger { get; set; }

    [Parameter] public long QuantumSpace { get; set; }

    /// <summary>
    /// Bound from the {JobId:long} segment and handed to the view model in ConstructViewModel,
    /// where it selects which job is loaded.
    /// </summary>
    [Parameter] public long JobId { get; set; }
    
    /// <summary>
    /// Used by both log-entry buttons to open their dialogs.
    /// </summary>
    [Inject] private IDialogService DialogService { get; set; } = null!;

    protected override ViewViewModel ConstructViewModel()
    {
        return new ViewViewModel(this, ConnectionManager, JobId);
    }

    protected override async Task OnInitializedAsync()
    {
        // As on the list page, EndOperation in the finally block runs only once StartOperation has
        // returned, whatever happens inside the try.
        await StartOperation();
        try
        {
            BusyStatusMsg = "Setting up Quantum Space...";
            await EnsureQuantumSpace(QuantumSpace);

            PushBreadcrumb("View");
            
            // Skipped when ViewModel is null; otherwise the loaded job supplies Model.Name and
            // Model.Logs for rendering.
            await (ViewModel?.LoadAsync() ?? Task.CompletedTask);
            
            MarkInitialized();
        }
        catch (Exception ex)
        {
            await ShowOperationError(ex);
            await GoBack();
        }
        finally
        {
            await EndOperation();
        }
    }
    
    /// <summary>
    /// Shows a log entry's ResultData in a JSON editor dialog titled "State Data". A null entry
    /// returns without opening a dialog, and any exception from the dialog is handed to
    /// DebugEx.Assert, so it does not surface from the click handler.
    /// </summary>
    private async Task btn_LogEntryStateData_Click(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View.Response.LogEntry ctx)
    {
        try
        {
            if (ctx == null) return ;

            string task_data = ctx.ResultData;
            
            await JsonEditorDialog.ShowEditor(DialogService, "State Data", task_data, true);
        }
        catch (Exception e)
        {
            DebugEx.Assert(e, "Unhandled exception");
        }
    }
    
    /// <summary>
    /// Follows the same pattern as the state-data handler but passes ResultException to
    /// ExceptionViewer; the button that calls it is rendered only for entries whose ResultException
    /// is non-empty.
    /// </summary>
    private async Task btn_LogEntryExceptionData_Click(Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View.Response.LogEntry ctx)
    {
        try
        {
            if (ctx == null) return ;

            string task_data = ctx.ResultException;
            
            await Welbelio.Glow.Blaze.Components.ExceptionViewer.ShowDialog(DialogService, task_data, "Exception Viewer");
        }
        catch (Exception e)
        {
            DebugEx.Assert(e, "Unhandled exception");
        }
    }
    
    private Task ctx_Edit_Click()
    {
        // Uses the two-argument overload, so the add/edit page opens with this job's id;
        // NavigateTo returns the task that the toolbar button awaits.
        return NavigateTo(AddEditPage.BuildURI(QuantumSpace, JobId));
    }

    /// <summary>
    /// Turns the age of a timestamp into tooltip text. It subtracts dt from DateTime.UtcNow, so dt
    /// is expected in UTC, formats the result with HumanFriendlyTimeSpan, and appends " ago " with
    /// a trailing space.
    /// </summary>
    private static string timePassed(DateTime dt)
    {
        return ((DateTime.UtcNow - dt).HumanFriendlyTimeSpan()) + " ago ";
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitleEx>(0);
        builder.AddComponentParameter(1, "Icon", "/img/job.png");
        // The title includes the loaded name: a Name of "Backup" gives "Job [Backup]".
        builder.AddComponentParameter(2, "Title", "Job [" + ViewModel.Model.Name + "]");
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n\r\n");

        builder.OpenComponent<Welbelio.Glow.Base.GUI.Components.Toolbar.Toolbar>(4);
        builder.AddComponentParameter(5, "HasPadding", true);
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(toolbar =>
        {
            toolbar.OpenComponent<MudTooltip>(7);
            toolbar.AddComponentParameter(8, "Text", "Edit");
            toolbar.AddAttribute(9, "ChildContent", (RenderFragment)(tooltip =>
            {
                tooltip.OpenComponent<MudButton>(10);
                tooltip.AddComponentParameter(11, "Variant", Variant.Filled);
                tooltip.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ctx_Edit_Click));
                tooltip.AddAttribute(13, "ChildContent", (RenderFragment)(button =>
                {
                    button.AddMarkupContent(14, "<img src=\"/img/dark/Edit.png\" width=\"24\" height=\"24\" style=\"margin-right:6px;\" b-v7rb9zeykn> Edit");
                }));
                tooltip.CloseComponent();
            }));
            toolbar.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(15, "\r\n\r\n\r\n");

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "b-v7rb9zeykn");
        builder.AddMarkupContent(18, "<div style=\"line-height: 20px; margin: 8px;\" b-v7rb9zeykn><span style=\"font-size: 18px; opacity: 0.8;\" b-v7rb9zeykn>Logs</span></div>\r\n\r\n    ");
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "style", "line-height: 20px; margin: 8px; margin-left:20px;");
        builder.AddAttribute(21, "b-v7rb9zeykn");

        // When the model has no Logs list, the section renders empty instead of failing.
        if (ViewModel.Model.Logs != null)
        {
            foreach (var log in ViewModel.Model.Logs)
            {
                builder.OpenElement(22, "span");
                builder.AddAttribute(23, "b-v7rb9zeykn");
                builder.AddMarkupContent(24, "-\r\n                    Job run at ");

                builder.OpenElement(25, "span");
                builder.AddAttribute(26, "class", "time");
                // The tooltip carries the relative age while the visible text shows the local date
                // and time; both come from log.Started.
                builder.AddAttribute(27, "title", timePassed(log.Started));
                builder.AddAttribute(28, "b-v7rb9zeykn");
                builder.AddContent(29, log.Started.ToLocalTime().ToLongDateString());
                builder.AddContent(30, " ");
                builder.AddContent(31, log.Started.ToLocalTime().ToShortTimeString());
                builder.CloseElement();

                builder.AddMarkupContent(32, "\r\n                    with result code ");
                builder.OpenElement(33, "span");
                builder.AddAttribute(34, "class", "result");
                builder.AddAttribute(35, "b-v7rb9zeykn");
                builder.AddContent(36, log.ResultCode);
                builder.AddContent(37, " (");
                // Zero counts as success and any other code as an error: a ResultCode of 3 renders
                // "3 (error)".
                builder.AddContent(38, log.ResultCode == 0 ? "success" : "error");
                builder.AddContent(39, ")");
                builder.CloseElement();

                // The exception button appears only when there is exception text to inspect.
                if (!string.IsNullOrEmpty(log.ResultException))
                {
                    builder.OpenComponent<MudIconButton>(40);
                    builder.AddComponentParameter(41, "Color", Color.Error);
                    builder.AddComponentParameter(42, "Icon", "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 8h-2.81c-.45-.78-1.07-1.45-1.82-1.96L17 4.41 15.59 3l-2.17 2.17C12.96 5.06 12.49 5 12 5s-.96.06-1.41.17L8.41 3 7 4.41l1.62 1.63C7.88 6.55 7.26 7.22 6.81 8H4v2h2.09c-.05.33-.09.66-.09 1v1H4v2h2v1c0 .34.04.67.09 1H4v2h2.81c1.04 1.79 2.97 3 5.19 3s4.15-1.21 5.19-3H20v-2h-2.09c.05-.33.09-.66.09-1v-1h2v-2h-2v-1c0-.34-.04-.67-.09-1H20V8zm-4 4v3c0 .22-.03.47-.07.7l-.1.65-.37.65c-.72 1.24-2.04 2-3.46 2s-2.74-.77-3.46-2l-.37-.64-.1-.65C8.03 15.48 8 15.230 8 15v-4c0-.23.03-.48.07-.7l.1-.65.37-.65c.3-.52.72-.97 1.21-1.31l.57-.39.74-.18c.31-.08.63-.12.94-.12.32 0 .63.04.95.12l.68.16.61.42c.5.34.91.78 1.21 1.31l.38.65.1.65c.04.22.07.47.07.69v1zm-6 2h4v2h-4zm0-4h4v2h-4z\"/>");
                    // The closure captures this iteration's log, so each button opens its own
                    // entry.
                    builder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_LogEntryExceptionData_Click(log)));
                    builder.AddComponentParameter(44, "Size", Size.Small);
                    builder.AddComponentParameter(45, "Class", "pa-0 mx-1");
                    builder.AddComponentParameter(46, "Title", "Click to inspect Exception");
                    builder.CloseComponent();
                }

                builder.AddContent(47, "                    and took ");
                builder.OpenElement(48, "span");
                builder.AddAttribute(49, "class", "duration");
                builder.AddAttribute(50, "b-v7rb9zeykn");
                builder.AddContent(51, "~");
                // Duration is printed as given, prefixed with "~" and followed by " seconds. ".
                builder.AddContent(52, log.Duration);
                builder.AddContent(53, " seconds. ");
                builder.CloseElement();

                if (!string.IsNullOrEmpty(log.ResultMessage))
                {
                    builder.OpenElement(54, "span");
                    builder.AddAttribute(55, "b-v7rb9zeykn");
                    builder.AddContent(56, log.ResultMessage);
                    builder.CloseElement();
                }

                // The data button is likewise added only when ResultData is non-empty, so the
                // state-data handler receives only entries with data from here.
                if (!string.IsNullOrEmpty(log.ResultData))
                {
                    builder.OpenComponent<MudIconButton>(57);
                    builder.AddComponentParameter(58, "Icon", "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M19,5v9l-5,0l0,5H5V5H19 M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h10l6-6V5C21,3.9,20.1,3,19,3z M12,14H7v-2h5V14z M17,10H7V8h10V10z\"/>");
                    builder.AddComponentParameter(59, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_LogEntryStateData_Click(log)));
                    builder.AddComponentParameter(60, "Size", Size.Small);
                    builder.AddComponentParameter(61, "Class", "pa-0 mx-1");
                    builder.AddComponentParameter(62, "Title", "Click to inspect Data");
                    builder.CloseComponent();
                }

                builder.CloseElement();
                // Each entry ends with a line break so the next one starts on its own line.
                builder.AddMarkupContent(63, "\r\n                <br b-v7rb9zeykn>");
            }
        }

        builder.CloseElement();
        builder.CloseElement();
    }
    
}
