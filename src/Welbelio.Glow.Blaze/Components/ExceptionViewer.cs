/*
 * Shows an exception that arrives as JSON inside a MudBlazor dialog, either as a structured view
 * or as a plain-text dump. Assigning the JsonException parameter runs SetExceptionJson, which
 * builds an ExceptionMV tree through GetExceptionMV and toMV and then flattens that tree to text
 * with _addToRawException. When parsing yields null, the original JSON is shown as raw text and
 * raw mode is switched on. ShowDialog is the static entry point that opens the component
 * full-screen, and BuildRenderTree picks a view from ViewRaw, which a toggle button flips.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Welbelio.Glow.Blaze.Components;

public class ExceptionViewer : ComponentBase
{
    /// <summary>
    /// View model handed to ExceptionViewerFragment; toMV fills InnerExceptionTitle with the item's
    /// position among its siblings.
    /// </summary>
    public sealed class ExceptionMV
    {
        public string ExceptionType { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string Source { get; set; }
        public string Data { get; set; }
        public ExceptionMV[] InnerExceptions { get; set; }
        public string InnerExceptionTitle { get; set; }

        /// <summary>
        /// True only when the array is non-null and has at least one element.
        /// </summary>
        public bool HasInnerExceptions => (InnerExceptions?.Length ?? 0) > 0;
    }

    /// <summary>
    /// Shape used for deserializing; it accepts either an InnerExceptions array or a single
    /// InnerException, and toMV merges both into one array.
    /// </summary>
    private sealed class _exceptionModel
    {
        public string Type { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string Source { get; set; }
        public string Data { get; set; }
        public _exceptionModel[] InnerExceptions { get; set; }
        public _exceptionModel InnerException { get; set; }
    }

    private const string RawViewIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><polygon points=\"17.15,14.32 17.74,11.96 18.5,15 19.98,15 21.48,9 19.98,9 19.24,12 18.5,9 16.98,9 16.24,12 15.5,9 14,9 14.72,11.9\"/><path d=\"M1.39,4.22L6.17,9H3v6h1.5v-2h1.1l0.9,2H8l-0.9-2.1C7.6,12.6,8,12.1,8,11.5v-0.67l1.43,1.43L8.75,15h1.5l0.38-1.5h0.04 l9.11,9.11l1.41-1.41L2.81,2.81L1.39,4.22z M6.5,11.5h-2v-1h2V11.5z\"/></g></g>";
    private const string RawViewToggledIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M6.5,9H3v6h1.5v-2h1.1l0.9,2H8l-0.9-2.1C7.6,12.6,8,12.1,8,11.5v-1C8,9.7,7.3,9,6.5,9z M6.5,11.5h-2v-1h2V11.5z\"/><path d=\"M10.25,9l-1.5,6h1.5l0.38-1.5h1.75l0.37,1.5h1.5l-1.5-6H10.25z M11,12l0.25-1h0.5L12,12H11z\"/><polygon points=\"19.98,9 19.24,12 18.5,9 16.98,9 16.24,12 15.5,9 14,9 15.5,15 16.98,15 17.74,11.96 18.5,15 19.98,15 21.48,9\"/></g></g>";

    [Microsoft.AspNetCore.Components.Inject]
    private Microsoft.Extensions.Logging.ILogger<ExceptionViewer> logger { get; set; }


    /// <summary>
    /// The setter routes through SetExceptionJson, so setting this parameter parses at once and
    /// fills Exception and RawException.
    /// </summary>
    [Microsoft.AspNetCore.Components.Parameter]
    public string JsonException { get => _JsonException; set => SetExceptionJson(value); }
    private string _JsonException { get; set; }

    public ExceptionMV Exception { get; set; }

    public bool ViewRaw { get; set; }
    public string RawException { get; set; }

    public void SetExceptionJson(string json)
    {
        _JsonException = json;
        // Null or whitespace input clears the stored JSON but leaves Exception, RawException and
        // ViewRaw as they were.
        if (string.IsNullOrWhiteSpace(json))
        {
            _JsonException = null;
            return;
        }

        var tmp = GetExceptionMV(json);
        // Parse failure: the unparsed text becomes the raw view, and StateHasChanged asks for a
        // re-render with the textarea.
        if (tmp == null)
        {
            RawException = _JsonException;
            ViewRaw = true;
            StateHasChanged();
            return;
        }

        // On success ViewRaw keeps its current value.
        Exception = tmp;
        RawException = CreateRawExceptionData(tmp);
    }

    public static ExceptionMV GetExceptionMV(string json)
    {
        var exception = json.FromJSON<_exceptionModel>(false);
        if (exception == null) { return null; }


        return toMV(exception);
    }

    /// <summary>
    /// Convenience overload; returns null when GetExceptionMV returns null, because the model
    /// overload checks for it.
    /// </summary>
    public static string CreateRawExceptionData(string json)
    {
        return CreateRawExceptionData(GetExceptionMV(json));
    }
    public static string CreateRawExceptionData(ExceptionMV model)
    {
        if (model == null) { return null; }
        var strBuilder = new StringBuilder();
        _addToRawException(model, null, 0, strBuilder);
        return strBuilder.ToString();
    }


    /// <summary>
    /// Every access uses ?. so a null model still gives an ExceptionMV; null + NewLine is just
    /// NewLine, so StackTrace is never null.
    /// </summary>
    private static ExceptionMV toMV(_exceptionModel ex)
    {
        var exm = new ExceptionMV()
        {
            ExceptionType = ex?.Type,
            Message = ex?.Message,
            StackTrace = ex?.StackTrace + Environment.NewLine,
            Source = ex?.Source,
            Data = ex?.Data,
            InnerExceptions = ex?.InnerExceptions?.Select(jo => toMV(jo)).ToArray() ?? new[] { ex?.InnerException }.WhereNotNull().Select(jo => toMV(jo))?.ToArray(),
        };

        // Titles count from zero, so two inner exceptions become "Inner Exception #0" and "Inner
        // Exception #1".
        if (exm.InnerExceptions?.Length > 0)
        {
            for (var i = 0; i < exm.InnerExceptions.Length; i++)
            {
                exm.InnerExceptions[i].InnerExceptionTitle = $"Inner Exception #{i}";
            }
        }

        return exm;
    }
    /// <summary>
    /// Writes depth first with dotted numbering: the root is "0", its second child "0.1", and that
    /// child's first child "0.1.0". Source and Data are not written.
    /// </summary>
    internal static void _addToRawException(ExceptionMV ex, string counterBase, int counter, StringBuilder strBuilder)
    {
        var counterLocal = $"{counterBase}.{counter}";
        if (counterBase == null) { counterLocal = counter.ToString(); }
        strBuilder.AppendLine("-------------------------------");
        strBuilder.AppendLine($"       Exception #{counterLocal}");
        strBuilder.AppendLine("-------------------------------");
        strBuilder.AppendLine($"Type : {ex.ExceptionType}");
        strBuilder.AppendLine($"Message : {ex.Message}");
        strBuilder.AppendLine($"StackTrace :");
        strBuilder.AppendLine(ex.StackTrace);
        strBuilder.AppendLine($"");
        // HasInnerExceptions already implies a non-null array.
        if (ex.HasInnerExceptions && ex.InnerExceptions != null)
        {
            for (int i = 0; i < ex.InnerExceptions.Length; i++)
            {
                _addToRawException(ex.InnerExceptions[i], counterLocal, i, strBuilder);
            }
        }
    }


    /// <summary>
    /// Awaits until the dialog produces a result.
    /// </summary>
    public static async Task ShowDialog(IDialogService DialogService, string JsonException, string Title = "Exception Viewer")
    {
        // Round-trips the JSON to reformat it; if either step yields null, the original string is
        // used, or an empty string when that is null too.
        string exception = JsonException?.FromJSON(false)?.ToJSON(false, true, true, false)
                        ?? JsonException ?? string.Empty;

        var parameters = new DialogParameters();
        // nameof yields "JsonException", which matches the component's parameter property, so the
        // dialog assigns it and parsing runs.
        parameters.Add(nameof(JsonException), exception);

        var options = new DialogOptions
        {
            CloseButton = true,
            MaxWidth = MaxWidth.False,
            CloseOnEscapeKey = true,
            FullScreen = true,
        };

        var dialog = DialogService.Show<ExceptionViewer>(Title, parameters, options);

        // Completes only when the dialog is closed; the Close call that follows swallows any
        // exception.
        await dialog.Result;
        // the code below will execute when the dialog closes.
        try { dialog.Close(); } catch { /* well, we tried to gracefully close, oh well... */ }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDialog>(0);
        builder.AddComponentParameter(1, "Style", "width:100%; height:100%;");
        builder.AddComponentParameter(2, "ContentStyle", "width:100%; height:100%;");
        builder.AddAttribute(3, "DialogContent", (RenderFragment)(content =>
        {
            content.OpenElement(4, "div");
            content.AddAttribute(5, "style", "padding:4px; display:flex; flex-direction:column; height: 100%; min-height: calc(100vh - 70px);");
            // Raw view takes priority; with ViewRaw off and no parsed Exception, only the toggle
            // button is drawn.
            if (ViewRaw)
            {
                content.OpenElement(6, "textarea");
                content.AddAttribute(7, "class", "txtArea");
                content.AddAttribute(8, "readonly");
                content.AddAttribute(9, "value", BindConverter.FormatValue(RawException));
                // Though the textarea is readonly, the binder would write any change back to
                // RawException.
                content.AddAttribute(10, "onchange", EventCallback.Factory.CreateBinder(this, value => RawException = value, RawException));
                content.SetUpdatesAttributeName("value");
                content.CloseElement();
            }
            else if (Exception != null)
            {
                content.OpenComponent<ExceptionViewerFragment>(11);
                content.AddComponentParameter(12, "Exception", Exception);
                content.CloseComponent();
            }

            content.OpenElement(13, "div");
            content.AddAttribute(14, "style", "display:inline-flex;");
            content.OpenComponent<MudToggleIconButton>(15);
            content.AddComponentParameter(16, "Icon", RawViewIcon);
            content.AddComponentParameter(17, "ToggledIcon", RawViewToggledIcon);
            content.AddComponentParameter(18, "ToggledColor", (Color?)Color.Success);
            content.AddComponentParameter(19, "Title", "Enable/Disable Raw View mode");
            content.AddComponentParameter(20, "Class", "ma-2 pa-2");
            // Two-way binding: ToggledChanged writes ViewRaw, and an EventCallback created with
            // this as receiver re-renders the component after the change.
            content.AddComponentParameter(21, "Toggled", ViewRaw);
            content.AddComponentParameter(22, "ToggledChanged", EventCallback.Factory.Create<bool>(this, value => ViewRaw = value));
            content.CloseComponent();
            content.CloseElement();

            content.CloseElement();
        }));
        builder.CloseComponent();
    }
}
