// One exception as ExceptionViewer shows it in its structured view: type and message, source,
// data and stack trace, then its inner exceptions nested under their title, recursively.
// Written from its caller (ExceptionViewer, parameter Exception).
using Microsoft.AspNetCore.Components.Rendering;

namespace Welbelio.Glow.Blaze.Components;

public class ExceptionViewerFragment : ComponentBase
{
    [Parameter] public ExceptionViewer.ExceptionMV Exception { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        var ex = Exception;
        if (ex == null)
            return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "exception_fragment");
        builder.AddAttribute(2, "style", "margin-left:8px; font-family:monospace; font-size:12px;");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "style", "font-weight:bold; color:#ff8080;");
        builder.AddContent(5, ex.ExceptionType);
        builder.CloseElement();
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "style", "white-space:pre-wrap;");
        builder.AddContent(8, ex.Message);
        builder.CloseElement();
        if (!string.IsNullOrEmpty(ex.Source))
        {
            builder.OpenElement(9, "div");
            builder.AddContent(10, "Source : " + ex.Source);
            builder.CloseElement();
        }
        if (!string.IsNullOrEmpty(ex.Data))
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "style", "white-space:pre-wrap;");
            builder.AddContent(13, "Data : " + ex.Data);
            builder.CloseElement();
        }
        if (!string.IsNullOrEmpty(ex.StackTrace))
        {
            builder.OpenElement(14, "pre");
            builder.AddAttribute(15, "style", "opacity:0.8; white-space:pre-wrap; margin:4px 0;");
            builder.AddContent(16, ex.StackTrace);
            builder.CloseElement();
        }
        if (ex.HasInnerExceptions)
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "style", "margin-top:4px; font-style:italic;");
            builder.AddContent(19, ex.InnerExceptionTitle ?? "Inner exceptions");
            builder.CloseElement();
            foreach (var inner in ex.InnerExceptions)
            {
                builder.OpenComponent<ExceptionViewerFragment>(20);
                builder.AddComponentParameter(21, "Exception", inner);
                builder.CloseComponent();
            }
        }
        builder.CloseElement();
    }
}
