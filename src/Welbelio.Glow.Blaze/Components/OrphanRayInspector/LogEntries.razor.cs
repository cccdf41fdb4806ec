/*
 * Renders a list of log view-model entries straight into the render tree, choosing markup by each
 * entry's runtime type. Single entries become a row, scope entries go to ScopeLogEntry, and mark
 * entries become a cyan line. ScopeLogEntry renders another LogEntries for its children, so scopes
 * nest. A single entry shows either console text colored through DecodeANSI, or a header of level,
 * category, time and entity id followed by colored message parts. Optional exception and state
 * buttons open dialogs through the injected DialogService, and their handlers catch every
 * exception so a failing dialog is only reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components;

namespace Welbelio.Glow.Blaze.Components.OrphanRayInspector
{
    /// <summary>
    /// Holds no state beyond the Entries parameter, so every render rebuilds all rows from the
    /// current list.
    /// </summary>
    public class LogEntries : ComponentBase
    {
        #region Constants

        /// <summary>
        /// SVG element markup given to the exception button's MudIcon as its Icon value.
        /// </summary>
        private const string ExceptionIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 8h-2.81c-.45-.78-1.07-1.45-1.82-1.96L17 4.41 15.59 3l-2.17 2.17C12.96 5.06 12.49 5 12 5s-.96.06-1.41.17L8.41 3 7 4.41l1.62 1.63C7.88 6.55 7.26 7.22 6.81 8H4v2h2.09c-.05.33-.09.66-.09 1v1H4v2h2v1c0 .34.04.67.09 1H4v2h2.81c1.04 1.79 2.97 3 5.19 3s4.15-1.21 5.19-3H20v-2h-2.09c.05-.33.09-.66.09-1v-1h2v-2h-2v-1c0-.34-.04-.67-.09-1H20V8zm-4 4v3c0 .22-.03.47-.07.7l-.1.65-.37.65c-.72 1.24-2.04 2-3.46 2s-2.74-.77-3.46-2l-.37-.64-.1-.65C8.03 15.48 8 15.23 8 15v-4c0-.23.03-.48.07-.7l.1-.65.37-.65c.3-.52.72-.97 1.21-1.31l.57-.39.74-.18c.31-.08.63-.12.94-.12.32 0 .63.04.95.12l.68.16.61.42c.5.34.91.78 1.21 1.31l.38.65.1.65c.04.22.07.47.07.69v1zm-6 2h4v2h-4zm0-4h4v2h-4z\"/>";

        /// <summary>
        /// SVG element markup for the state-data button's icon, used the same way.
        /// </summary>
        private const string DataIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M19,5v9l-5,0l0,5H5V5H19 M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h10l6-6V5C21,3.9,20.1,3,19,3z M12,14H7v-2h5V14z M17,10H7V8h10V10z\"/>";

        #endregion


        #region Properties

        /// <summary>
        /// Injected by the framework; both click handlers pass it to the dialog helpers that open
        /// the state and exception viewers.
        /// </summary>
        [Inject]
        private IDialogService DialogService { get; set; }

        #endregion


        #region Parameters

        /// <summary>
        /// Must be non-null whenever the component renders, since BuildRenderTree enumerates it
        /// without a check. Only SingleLogEntryMV, ScopeLogEntryMV and MarkEntryMV items produce
        /// output; any other subtype is skipped.
        /// </summary>
        [Parameter]
        public IList<OrphanRayInspectorViewModel.LogEntryMV> Entries { get; set; }

        #endregion


        #region Rendering

        /// <summary>
        /// Sequence numbers are fixed per code position, so every loop pass reuses the same ones
        /// and the differ matches frames by their place in source. Gaps in the numbering are
        /// harmless because only their order matters.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            foreach (var entry in Entries)
            {
                if (entry is OrphanRayInspectorViewModel.SingleLogEntryMV singleEntry)
                {
                    builder.OpenElement(0, "div");
                    builder.AddAttribute(1, "class", "singleLogEntry");
                    // Keeps clicks made anywhere in the row, including on its buttons, from
                    // bubbling to onclick handlers on ancestor elements.
                    builder.AddEventStopPropagationAttribute(2, "onclick", true);

                    //exception button
                    if (singleEntry.HasExceptionData)
                    {
                        builder.OpenComponent<MudButton>(4);
                        builder.AddComponentParameter(5, "Color", Color.Error);
                        builder.AddComponentParameter(6, "Variant", Variant.Outlined);
                        builder.AddComponentParameter(7, "title", "Click to inspect Exception");
                        // The lambda captures singleEntry, which is declared anew on each loop
                        // pass, so every button opens the dialog for its own entry rather than for
                        // the last one rendered.
                        builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_LogEntryExceptionData_Click(singleEntry)));
                        builder.AddComponentParameter(9, "Style", "padding: 2px; margin: 2px; margin-right:6px; margin-bottom:4px; line-height: 8px;");
                        builder.AddAttribute(10, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.OpenComponent<MudStack>(11);
                            buttonBuilder.AddComponentParameter(12, "Spacing", 0);
                            buttonBuilder.AddComponentParameter(13, "AlignItems", (AlignItems?)AlignItems.Center);
                            buttonBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(stackBuilder =>
                            {
                                stackBuilder.OpenComponent<MudIcon>(15);
                                stackBuilder.AddComponentParameter(16, "Icon", ExceptionIcon);
                                stackBuilder.AddComponentParameter(17, "Size", Size.Large);
                                stackBuilder.CloseComponent();
                                stackBuilder.AddMarkupContent(18, " ");
                                stackBuilder.AddMarkupContent(19, "<span style=\"font-size: 7px;\">exception</span>");
                            }));
                            buttonBuilder.CloseComponent();
                        }));
                        builder.CloseComponent();
                    }

                    //message
                    builder.OpenElement(20, "p");
                    // Concatenating two nulls yields an empty string, so this attribute is always
                    // written. With both state and exception data the value is "margin-right:
                    // 10px;margin-top:6px;", and with neither it is "".
                    builder.AddAttribute(21, "style", (singleEntry.HasStateData ? "margin-right: 10px;" : null) + (singleEntry.HasExceptionData ? "margin-top:6px;" : null));
                    // Console-captured entries show only their text, without level, category,
                    // time, entity id or message parts. EventId.Id is read as a ConsoleColor value
                    // to pick the text color.
                    if (singleEntry.Model.Flags.HasFlag(LogEntryFlags.IsConsoleLog))
                    {
                        builder.OpenElement(23, "span");
                        // DecodeANSI returns a MarkupString, which AddContent emits as raw HTML.
                        // The text is HTML-encoded inside DecodeANSI before any tags are added, so
                        // only its own br and span tags act as markup.
                        builder.AddContent(25, DecodeANSI(singleEntry.Model.EventId.Id, singleEntry.Message));
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(26, "span");
                        builder.AddAttribute(27, "class", "singleLogEntryLogLevel");
                        // LogLevelStyle returns null for Trace, Debug and Information, and Blazor
                        // omits a null-valued attribute on an element, so those levels get no
                        // style attribute.
                        builder.AddAttribute(28, "style", LogLevelStyle(singleEntry.Model.LogLevel));
                        builder.AddContent(30, LogLevelFast(singleEntry.Model.LogLevel));
                        builder.CloseElement();
                        builder.AddMarkupContent(31, " ");

                        builder.OpenElement(32, "span");
                        builder.AddAttribute(33, "class", "singleLogEntryCategory");
                        builder.AddContent(35, singleEntry.Category);
                        builder.CloseElement();
                        builder.AddMarkupContent(36, " ");

                        builder.OpenElement(37, "span");
                        builder.AddAttribute(38, "class", "singleLogEntryTime");
                        // TimestampPassed is shown as a hover tooltip, while LocalTimestamp is the
                        // visible text.
                        builder.AddAttribute(39, "title", singleEntry.TimestampPassed);
                        builder.AddContent(41, singleEntry.LocalTimestamp);
                        builder.CloseElement();
                        builder.AddMarkupContent(42, " ");

                        builder.OpenElement(43, "span");
                        builder.AddAttribute(44, "class", "singleLogEntryEntityId");
                        // For EntityId 42 the visible text is "[42]"; each piece is added as
                        // encoded text.
                        builder.AddContent(46, "[");
                        builder.AddContent(47, singleEntry.Model.EntityId);
                        builder.AddContent(48, "]");
                        builder.CloseElement();
                        // The markup line break moves the message below the header line of level,
                        // category, time and entity id.
                        builder.AddMarkupContent(49, " <br/> ");

                        builder.OpenElement(50, "span");
                        builder.AddAttribute(51, "class", "singleLogEntryMessage");
                        // Tag becomes the tooltip of the whole message span, while key parts
                        // inside it can carry their own Tag.
                        builder.AddAttribute(52, "title", singleEntry.Tag);
                        // When MessageParts is null the message span stays empty;
                        // singleEntry.Message is not shown in this branch.
                        if (singleEntry.MessageParts != null)
                        {
                            foreach (LogMessagePart part in singleEntry.MessageParts)
                            {
                                if (part.IsKey)
                                {
                                    builder.OpenElement(54, "span");
                                    builder.AddAttribute(55, "class", "singleLogEntryMessagePartKey");
                                    // Color is inserted unchanged into the style value, so a part
                                    // color "#0F0" yields "color:#0F0;".
                                    builder.AddAttribute(56, "style", "color:" + part.Color + ";");
                                    builder.AddAttribute(57, "title", part.Tag);
                                    builder.AddContent(59, BlazorHelpers.LineBreak(part.Text, StringSplitOptions.None, true, "<br/>"));
                                    builder.CloseElement();
                                }
                                else
                                {
                                    builder.OpenElement(60, "span");
                                    builder.AddContent(62, BlazorHelpers.LineBreak(part.Text, StringSplitOptions.None, true, "<br/>"));
                                    builder.CloseElement();
                                }
                            }
                        }
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.AddMarkupContent(63, " ");

                    // Inside a flex container MudSpacer grows to fill the free space, which pushes
                    // the following data button to the end of the row.
                    builder.OpenComponent<MudSpacer>(64);
                    builder.CloseComponent();

                    //state data button
                    if (singleEntry.HasStateData)
                    {
                        builder.OpenComponent<MudButton>(65);
                        builder.AddComponentParameter(66, "Variant", Variant.Text);
                        builder.AddComponentParameter(67, "title", "Click to inspect Data");
                        builder.AddComponentParameter(68, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => btn_LogEntryStateData_Click(singleEntry)));
                        // position:sticky with right:0px keeps the button pinned to the right edge
                        // of the scrolling area when the row is wider than its container.
                        builder.AddComponentParameter(69, "Style", "position:sticky; right:0px; padding: 2px; margin: 2px; line-height: 8px;");
                        builder.AddAttribute(70, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            buttonBuilder.OpenComponent<MudStack>(71);
                            buttonBuilder.AddComponentParameter(72, "Spacing", 0);
                            buttonBuilder.AddComponentParameter(73, "AlignItems", (AlignItems?)AlignItems.Center);
                            buttonBuilder.AddAttribute(74, "ChildContent", (RenderFragment)(stackBuilder =>
                            {
                                stackBuilder.OpenComponent<MudIcon>(75);
                                stackBuilder.AddComponentParameter(76, "Icon", DataIcon);
                                stackBuilder.AddComponentParameter(77, "Size", Size.Medium);
                                stackBuilder.CloseComponent();
                                stackBuilder.AddMarkupContent(78, " ");
                                stackBuilder.AddMarkupContent(79, "<span style=\"font-size: 7px;\">data</span>");
                            }));
                            buttonBuilder.CloseComponent();
                        }));
                        builder.CloseComponent();
                    }

                    // Closes the row div opened for this entry; both buttons inside it are
                    // optional.
                    builder.CloseElement();
                }
                else if (entry is OrphanRayInspectorViewModel.ScopeLogEntryMV scopeEntry)
                {
                    // ScopeLogEntry renders its own LogEntries for the scope's entries, so visual
                    // nesting follows the view model's scope depth.
                    builder.OpenComponent<ScopeLogEntry>(80);
                    builder.AddComponentParameter(81, "Model", scopeEntry);
                    builder.CloseComponent();
                }
                else if (entry is OrphanRayInspectorViewModel.MarkEntryMV markEntry)
                {
                    // A mark entry is a plain cyan line with vertical margins, and its Message is
                    // added as encoded text.
                    builder.OpenElement(82, "div");
                    builder.AddAttribute(83, "style", "color:cyan; margin-top:10px; margin-bottom:10px;");
                    builder.AddContent(85, markEntry.Message);
                    builder.CloseElement();
                }
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Opens the JSON editor on the entry's State object with editing allowed. A null ctx
        /// returns at once, and a null Model passes null data on. Any exception, including one
        /// raised by the dialog, goes to DebugEx.Assert instead of escaping into the event
        /// callback.
        /// </summary>
        private async Task btn_LogEntryStateData_Click(OrphanRayInspectorViewModel.SingleLogEntryMV ctx)
        {
            try
            {
                if (ctx is null) return;

                var data = ctx.Model?.State;

                await JsonEditorDialog.ShowEditor(DialogService, "State Data", data, allowEditing: true);
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }
        }

        /// <summary>
        /// Follows the same pattern as the state handler, but passes the entry's Exception to the
        /// exception viewer dialog.
        /// </summary>
        private async Task btn_LogEntryExceptionData_Click(OrphanRayInspectorViewModel.SingleLogEntryMV ctx)
        {
            try
            {
                if (ctx is null) return;

                var data = ctx.Model?.Exception;

                await Components.ExceptionViewer.ShowDialog(DialogService, data, "Exception Viewer");
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "Unhandled exception");
            }
        }

        /// <summary>
        /// Turns console text into HTML by encoding it and keeping its line breaks and runs of
        /// spaces. It then wraps the result in one span colored by colorId read as a ConsoleColor.
        /// The whole text gets a single color; escape sequences inside it are not parsed.
        /// </summary>
        private static MarkupString DecodeANSI(int colorId, string input)
        {
            if (input == null)
            {
                // Null text renders as a single line break with no color applied.
                return (MarkupString)"<br/>";
            }

            // Text without "\n" is encoded in one call, and a lone "\r" is not treated as a line
            // end.
            if (!input.Contains('\n'))
            {
                input = HttpUtility.HtmlEncode(input);
            }
            else
            {
                // "\r\n" is listed first so Windows line ends are consumed whole: "a\r\nb\nc"
                // splits into a, b and c and is joined back as "a<br/>b<br/>c".
                string[] lines = input.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

                input = string.Join("<br/>", lines.Select(v => HttpUtility.HtmlEncode(v ?? string.Empty)));
            }

            // Runs after encoding so the inserted entities are not encoded again. Replace works
            // left to right without overlap, so three spaces become "&nbsp;&nbsp; " with the last
            // one still a plain space, and single spaces stay as they are.
            input = input.Replace("  ", "&nbsp;&nbsp;");

            // White and Gray add no span and keep the inherited color, and values outside the
            // ConsoleColor range fall to the inherit span. Some dark and bright pairs share a CSS
            // color; for example, DarkCyan and Cyan both give cyan.
            switch ((ConsoleColor)colorId)
            {
                case ConsoleColor.White:
                case ConsoleColor.Gray:
                    break;
                case ConsoleColor.Black:
                    input = $"<span style=\"color:#333\">{input}</span>";
                    break;
                case ConsoleColor.DarkBlue:
                    input = $"<span style=\"color:blue\">{input}</span>";
                    break;
                case ConsoleColor.DarkGreen:
                    input = $"<span style=\"color:green\">{input}</span>";
                    break;
                case ConsoleColor.DarkCyan:
                    input = $"<span style=\"color:cyan\">{input}</span>";
                    break;
                case ConsoleColor.DarkRed:
                    input = $"<span style=\"color:red\">{input}</span>";
                    break;
                case ConsoleColor.DarkMagenta:
                    input = $"<span style=\"color:magenta\">{input}</span>";
                    break;
                case ConsoleColor.DarkYellow:
                    input = $"<span style=\"color:yellow\">{input}</span>";
                    break;
                case ConsoleColor.DarkGray:
                    input = $"<span style=\"color:LightGray\">{input}</span>";
                    break;
                case ConsoleColor.Blue:
                    input = $"<span style=\"color:LightBlue\">{input}</span>";
                    break;
                case ConsoleColor.Green:
                    input = $"<span style=\"color:Lime\">{input}</span>";
                    break;
                case ConsoleColor.Cyan:
                    input = $"<span style=\"color:cyan\">{input}</span>";
                    break;
                case ConsoleColor.Red:
                    input = $"<span style=\"color:#F55\">{input}</span>";
                    break;
                case ConsoleColor.Magenta:
                    input = $"<span style=\"color:magenta\">{input}</span>";
                    break;
                case ConsoleColor.Yellow:
                    input = $"<span style=\"color:yellow\">{input}</span>";
                    break;
                default:
                    input = $"<span style=\"color:inherit\">{input}</span>";
                    break;
            }

            return (MarkupString)input;
        }

        /// <summary>
        /// Each visible level prefix ends in a space, which separates it from the category. None
        /// and any value outside the enum give an empty string.
        /// </summary>
        private static string LogLevelFast(global::Microsoft.Extensions.Logging.LogLevel logLevel)
        {
            return logLevel switch
            {
                global::Microsoft.Extensions.Logging.LogLevel.Trace => "trace: ",
                global::Microsoft.Extensions.Logging.LogLevel.Debug => "dbg: ",
                global::Microsoft.Extensions.Logging.LogLevel.Information => "info: ",
                global::Microsoft.Extensions.Logging.LogLevel.Warning => "warn: ",
                global::Microsoft.Extensions.Logging.LogLevel.Error => "error: ",
                global::Microsoft.Extensions.Logging.LogLevel.Critical => "crit: ",
                global::Microsoft.Extensions.Logging.LogLevel.None => string.Empty,
                _ => string.Empty
            };
        }

        /// <summary>
        /// Warning gives yellow, and Error and Critical give bold red. None and unknown values
        /// return an empty string, which still writes an empty style attribute, unlike the null
        /// returned for the lower levels.
        /// </summary>
        private static string LogLevelStyle(Microsoft.Extensions.Logging.LogLevel logLevel)
        {
            return logLevel switch
            {
                Microsoft.Extensions.Logging.LogLevel.Trace
                or Microsoft.Extensions.Logging.LogLevel.Debug
                or Microsoft.Extensions.Logging.LogLevel.Information => null,
                Microsoft.Extensions.Logging.LogLevel.Warning => "color: #FF0;",
                Microsoft.Extensions.Logging.LogLevel.Error
                or Microsoft.Extensions.Logging.LogLevel.Critical => "color: #F44; font-weight: 600;",
                global::Microsoft.Extensions.Logging.LogLevel.None => string.Empty,
                _ => string.Empty
            };
        }

        #endregion
    }
}
