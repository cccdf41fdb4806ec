/*
 * Admin page for one entity, addressed by the type and id in its route, with four tabs: a metrics
 * dashboard, a live log console, read-only hardware JSON, and a management panel with status,
 * details and restart and forget actions. An EntityManagerViewModel is built for the page, loaded
 * during initialization and unloaded on disposal, and it pushes incoming log lines back through
 * handleReceivedLogLines. Those lines go into the shared txtLog viewer that the Logging tab's
 * presenter displays. Once more than 10,000 lines have been appended, the viewer is rebuilt from
 * the view model's retained log. Downloading all logs requests a stream over the tunnel's main
 * channel, reads it fully and writes the bytes to a file the user picks.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using MudBlazor;
using Welbelio.Glow.API.Internal.Common.BlazeMessages.GetLogsArchive;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Entities;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.Base.GUI.Components;
using Welbelio.Glow.Blaze.Components;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Blaze.Pages.Admin.Entities {
    /// <summary>
    /// Only authenticated users reach the page, and the two route segments bind to the EntityType
    /// and EntityId parameters by name.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    [Route("/Admin/Entity/{EntityType}/{EntityId}")]
    public class EntityManagerPage : PageBase<EntityManagerViewModel> {
        /// <summary>
        /// One viewer instance lives for the whole page: the Logging tab's presenter renders it,
        /// and the log callback and the buttons write into this same object.
        /// </summary>
        protected ConsoleLogsViewer txtLog = new();
        /// <summary>
        /// Counts lines appended since the last reset, including lines reloaded from the view
        /// model's log, and decides when handleReceivedLogLines rebuilds the viewer.
        /// </summary>
        private int txtLogLines = 0;
        /// <summary>
        /// Only ever increases, so successive marks on one page instance are numbered 1, 2, 3 and
        /// so on, even after the log is reset.
        /// </summary>
        private int markId = 0;

        // static URI builder
        public static string BuildURI(string entityId, string entityType) {
            // Passes the segments in route order, type before id, even though the method takes the
            // id first, so BuildURI("42", "Device") yields the Admin/Entity/Device/42 path.
            return Base.GUI.BlazorHelpers.BuildUri(new object[] { "Admin", "Entity", entityType, entityId });
        }

        // services
        [Inject] private ILogger<EntityManagerPage> logger { get; set; } = null!;

        // parameters
        [Parameter]
        public long QuantumSpace { get; set; } = 0;
        /// <summary>
        /// Filled from the route, so it is set before ConstructViewModel and OnInitializedAsync
        /// read it.
        /// </summary>
        [Parameter]
        public string EntityId { get; set; } = null!;
        [Parameter]
        public string EntityType { get; set; } = null!;

        /// <summary>
        /// The view model gets the entity id but not the type, and it receives
        /// handleReceivedLogLines as the channel for pushing log lines back to this page.
        /// </summary>
        protected override EntityManagerViewModel ConstructViewModel() {
            return new(this, this.ConnectionManager, Registry.IsAdmin, EntityId, handleReceivedLogLines);
        }

        protected override async Task OnInitializedAsync() {
            // StartOperation and EndOperation bracket the load, and the finally block makes sure
            // EndOperation runs on success and on failure alike.
            await StartOperation();
            try {
                PushBreadcrumb(EntityId);
                // A null view model skips the load but still counts as a successful
                // initialization.
                await (this.ViewModel?.LoadAsync(CancellationToken.None) ?? Task.CompletedTask);

                // Reached only when the load did not throw, so a failed load never marks the page
                // initialized.
                MarkInitialized();
            } catch (Exception ex) {
                // On a failed load the error is shown first and the page then navigates back
                // instead of rendering partial data.
                await ShowOperationError(ex);
                await GoBack();
            } finally {
                await EndOperation();
            }
        }

        private async Task tab_Logs_Click() {
            // Waits 150 ms, then rebuilds the viewer from the view model's retained log and
            // scrolls to its end, each time the Logging tab is clicked.
            await Task.Delay(150);
            resetTxtLog();
            txtLog?.ScrollToEnd();
        }

        /// <summary>
        /// InvokeAsync runs the update on the component's dispatcher, because the view model may
        /// call this from outside the rendering context.
        /// </summary>
        protected Task handleReceivedLogLines(List<string> lines) => InvokeAsync(async () => {
            // The scroll position is read before appending; auto-scroll follows new lines only
            // when the user was already at the bottom, so a user reading older lines keeps their
            // place.
            var scrolled = await (txtLog?.IsScrolledToEnd() ?? Task.FromResult(false));
            appendLines(lines);
            // Example: at 9,995 lines a batch of 10 makes 10,005, so the viewer is cleared and
            // refilled from ViewModel.Log, and the counter restarts at that log's length.
            if(txtLogLines > 10000) {
                resetTxtLog();
            }
            if(scrolled) {
                // A failed or interrupted scroll is swallowed so it does not fault the log update.
                try {
                    await (txtLog?.ScrollToEnd() ?? Task.CompletedTask);
                } catch {
                    // ignore if scroll is canceled by the user
                }
            }
        });

        protected void resetTxtLog() {
            txtLog?.Clear();
            txtLogLines = 0;
            // Refills from a snapshot array of the view model's log, passing the partial flag as
            // true; a null view model or log leaves the viewer empty with a zero count.
            appendLines(ViewModel?.Log?.ToArray(), true);
        }

        protected void appendLines(IList<string> lines, bool partial = false) {
            // Null and empty batches return early, so neither the viewer nor the counter changes.
            if(lines == null) return;
            if(lines.Count == 0) return;
            txtLog?.AppendLines(lines, partial);
            // The counter grows by the batch size even when txtLog is null.
            txtLogLines += lines.Count;
        }
        protected async Task btn_Log_Mark_Click() {
            // The mark text pairs the running number with the local time, for example "Mark 3 - "
            // followed by the long time string.
            markId += 1;
            await (txtLog?.Mark($"Mark {markId} - {DateTime.Now.ToLongTimeString()}") ?? Task.CompletedTask);
        }

        private Task btn_Restart_Click() {
            // Restart is delegated entirely to the view model; with no view model the click does
            // nothing.
            return this.ViewModel?.btn_Management_RestartEntity_Click() ?? Task.CompletedTask;
        }

        private async Task btn_Forget_Click() {
            // Navigates back only when the view model reports true; a false result or a missing
            // view model leaves the user on the page.
            if(await (this.ViewModel?.btn_Management_ForgetEntity_Click() ?? Task.FromResult(false))) await GoBack();
        }
        private async Task btn_Log_DownloadAll_Click() {
            // Starts the busy state with a title and status message, and the finally block ends it
            // on every path, including the early returns.
            await StartOperation("DOWNLOAD ALL LOGS", "Preparing Archive...");
            // The new source is also stored in BusyCancellationTokenSource, and the using
            // declaration disposes it when the method leaves.
            using var src = BusyCancellationTokenSource = new CancellationTokenSource();
            try {
                // A missing view model, tunnel connection or channel all end here as one error,
                // which the general catch shows.
                var tunelChannel = this.ViewModel?.TunnelConnection?.MainChannel ?? throw new Exception("Could not get tunnel channel"); ;
                var request = new Request {
                    ServiceName = null
                };
                // The token is passed to the request, the read and the file write, so cancelling
                // it stops whichever step is running.
                var stream = await tunelChannel.SendRequestAsync<Stream>(request, cancellationToken: src.Token);
                if(stream == null) throw new Exception("No response received from server.");
                byte[]? bytes = null;
                using(stream) {
                    // The response stream is read completely into memory and disposed before the
                    // archive is checked or saved.
                    bytes = await stream.ReadAllAsync(src.Token);
                }
                // A null or zero-length result is reported as a warning rather than an error, and
                // no file is written.
                if(bytes == null || bytes.Length == 0) {
                    await ShowOperationWarning("No logs found");
                    return;
                }

                // Switches the busy display to a question state while the save dialog is open.
                BusyOperationIcon = OperationIcons.Question;
                BusyStatusMsg = "Select save location";
                // The dialog offers a zip filter and an all-files filter, defaults to the zip
                // extension and asks before overwriting.
                var filePath = await this.PlatformServices.SaveFilePickerAsync(new() {
                    Title = "Export certificate...",
                    Filters = [
                       new() {
                            Extensions = new() { "zip" },
                            Name = "Zip Archive (*.zip)"
                        },
                        new() {
                            Extensions = new() { "*" },
                            Name = "All Files"
                        },
                    ],
                    DefaultExtension = "zip",
                    ShowOverwritePrompt = true
                });
                // A null, empty or whitespace path ends the download with an error message and
                // writes nothing.
                if(string.IsNullOrWhiteSpace(filePath)) {
                    await ShowOperationError("Certificate export canceled");
                    return;
                }
                // An existing file at the chosen path is deleted before the archive bytes are
                // written there.
                if(System.IO.File.Exists(filePath)) System.IO.File.Delete(filePath);
                await System.IO.File.WriteAllBytesAsync(filePath, bytes, src.Token);
                // Drops the reference to the archive buffer once it has been written.
                bytes = null;
            } catch (OperationCanceledException ex) {
                // Cancellation is caught before the general handler so it is shown as cancelled
                // and not as an error.
                await ShowOperationCancelled(ex.Message);
            } catch (Exception ex) {
                await ShowOperationError(ex);
            } finally {
                await EndOperation();
            }
        }

        protected override async ValueTask OnDisposeAsync() {
            await base.OnDisposeAsync();
            // The base disposal runs first, then the view model is unloaded.
            await (this.ViewModel.UnloadAsync() ?? Task.CompletedTask);
        }

        // layout
        protected override void BuildRenderTree(RenderTreeBuilder builder) {
            // Sequence numbers must stay the same for each call site across renders because the
            // renderer diffs by them; gaps between them are allowed, but reusing or reordering
            // them breaks the diff.
            builder.OpenComponent<PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/Entity.png");
            builder.AddComponentParameter(2, "Title", $"Entity [{EntityId}]");
            builder.CloseComponent();
            builder.AddMarkupContent(3, "<div class=\"page_toolbar_w_padding\" b-yhy3qnpdec></div>");

            // The tab strip holds four panels in this order: Dashboard, Logging, Hardware Info,
            // Management.
            builder.OpenComponent<MudTabs>(4);
            builder.AddComponentParameter(5, "Elevation", 2);
            builder.AddComponentParameter(6, "Outlined", true);
            builder.AddComponentParameter(7, "Rounded", true);
            builder.AddComponentParameter(8, "Border", true);
            builder.AddComponentParameter(9, "ApplyEffectsToContainer", true);
            builder.AddComponentParameter(10, "Class", "mt-4");
            builder.AddComponentParameter(11, "PanelClass", "pa-1");
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(tabs => {
                // dashboard
                tabs.OpenComponent<MudTabPanel>(13);
                tabs.AddComponentParameter(14, "Text", "Dashboard");
                tabs.AddAttribute(15, "ChildContent", (RenderFragment)(panel => {
                    // The metrics viewer gets the page itself as its busy page, plus the
                    // connection manager and the entity's identifiers.
                    panel.OpenComponent<EntityMetricsViewer>(16);
                    panel.AddComponentParameter(17, "BusyPage", this);
                    panel.AddComponentParameter(18, "Channel", ConnectionManager);
                    // QuantumSpace has no route segment and defaults to 0, and it is always passed
                    // as a non-null value.
                    panel.AddComponentParameter(19, "QuantumSpaceId", (long?)QuantumSpace);
                    panel.AddComponentParameter(20, "EntityId", EntityId);
                    panel.AddComponentParameter(21, "EntityType", EntityType);
                    panel.CloseComponent();
                }));
                tabs.CloseComponent();

                // logging
                tabs.OpenComponent<MudTabPanel>(23);
                tabs.AddComponentParameter(24, "Text", "Logging");
                // Clicking the Logging tab triggers tab_Logs_Click, which reloads and scrolls the
                // viewer.
                tabs.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, tab_Logs_Click));
                tabs.AddComponentParameter(26, "Class", "mud-height-full");
                // The logging panel holds a toolbar row, in which a spacer pushes the Download and
                // Mark buttons to the right, and a log area sized to the remaining height.
                tabs.AddAttribute(27, "ChildContent", (RenderFragment)(panel => {
                    panel.OpenElement(28, "div");
                    panel.AddAttribute(29, "style", "display:flex;");
                    panel.AddAttribute(30, "b-yhy3qnpdec");
                    panel.OpenComponent<MudSpacer>(31);
                    panel.CloseComponent();
                    panel.OpenComponent<MudButton>(33);
                    panel.AddComponentParameter(34, "Variant", Variant.Filled);
                    panel.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Log_DownloadAll_Click));
                    panel.AddComponentParameter(36, "StartIcon", "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M5,20h14v-2H5V20z M19,9h-4V3H9v6H5l7,7L19,9z\"/></g>");
                    panel.AddAttribute(37, "ChildContent", (RenderFragment)(content => content.AddContent(38, "Download all logs")));
                    panel.CloseComponent();
                    panel.AddMarkupContent(39, "<div style=\"width:8px;\" b-yhy3qnpdec></div>");
                    panel.OpenComponent<MudButton>(40);
                    panel.AddComponentParameter(41, "Variant", Variant.Filled);
                    panel.AddComponentParameter(42, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Log_Mark_Click));
                    panel.AddComponentParameter(43, "StartIcon", "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M19,21l-7-3l-7,3V5c0-1.1,0.9-2,2-2l7,0c-0.63,0.84-1,1.87-1,3c0,2.76,2.24,5,5,5c0.34,0,0.68-0.03,1-0.1V21z M17.83,9 L15,6.17l1.41-1.41l1.41,1.41l3.54-3.54l1.41,1.41L17.83,9z\"/>");
                    panel.AddAttribute(44, "ChildContent", (RenderFragment)(content => content.AddContent(45, "Mark")));
                    panel.CloseComponent();
                    panel.CloseElement();

                    panel.OpenElement(47, "div");
                    panel.AddAttribute(48, "style", "margin-top:10px; min-height:300px; height: calc(100% - 180px);");
                    panel.AddAttribute(49, "b-yhy3qnpdec");
                    // While the tunnel is disconnected a placeholder replaces the console; when it
                    // connects, the next render shows the presenter bound to txtLog.
                    if(!ViewModel.IsTunnelConnected) {
                        panel.AddMarkupContent(50, "<div style=\"background-color:black;line-height: 15; height: 100%; text-align: center;\" b-yhy3qnpdec><span style=\"font-size:20px;\" b-yhy3qnpdec>Logging is offline!</span></div>");
                    } else {
                        panel.OpenComponent<ConsoleLogsViewerPresenter>(51);
                        panel.AddComponentParameter(52, "ConsoleLogsViewer", txtLog);
                        panel.CloseComponent();
                    }
                    panel.CloseElement();
                }));
                tabs.CloseComponent();

                // hardware info
                tabs.OpenComponent<MudTabPanel>(54);
                tabs.AddComponentParameter(55, "Text", "Hardware Info");
                tabs.AddAttribute(56, "ChildContent", (RenderFragment)(panel => {
                    panel.OpenComponent<JsonEditor>(57);
                    // The hardware JSON comes straight from the view model and is shown read-only,
                    // so edits are not possible.
                    panel.AddComponentParameter(58, "Content", ViewModel.HadwareInfoJson);
                    panel.AddComponentParameter(59, "IsReadOnly", true);
                    panel.CloseComponent();
                }));
                tabs.CloseComponent();

                // management
                tabs.OpenComponent<MudTabPanel>(61);
                tabs.AddComponentParameter(62, "Text", "Management");
                tabs.AddAttribute(63, "ChildContent", (RenderFragment)(panel => {
                    panel.AddMarkupContent(64, "<h2 b-yhy3qnpdec>Status</h2>");
                    // The Status and Details rows share one table element that is closed only
                    // after the Entity Type row.
                    panel.OpenElement(65, "table");
                    panel.AddAttribute(66, "class", "mngmt_section");
                    panel.AddAttribute(67, "b-yhy3qnpdec");

                    panel.OpenElement(68, "tr");
                    panel.AddAttribute(69, "b-yhy3qnpdec");
                    panel.AddMarkupContent(70, "<td class=\"mngmt_section_key\" b-yhy3qnpdec>Online :</td>");
                    panel.OpenElement(71, "td");
                    panel.AddAttribute(72, "class", "mngmt_section_value");
                    panel.AddAttribute(73, "b-yhy3qnpdec");
                    // The boolean status values are written as text, so they appear as True or
                    // False.
                    panel.AddContent(74, ViewModel.IsOnline);
                    panel.CloseElement();
                    panel.CloseElement();

                    panel.OpenElement(76, "tr");
                    panel.AddAttribute(77, "b-yhy3qnpdec");
                    panel.AddMarkupContent(78, "<td class=\"mngmt_section_key\" b-yhy3qnpdec>Suspended :</td>");
                    panel.OpenElement(79, "td");
                    panel.AddAttribute(80, "class", "mngmt_section_value");
                    panel.AddAttribute(81, "b-yhy3qnpdec");
                    panel.AddContent(82, ViewModel.IsSuspended);
                    panel.CloseElement();
                    panel.CloseElement();

                    panel.OpenElement(84, "tr");
                    panel.AddAttribute(85, "b-yhy3qnpdec");
                    panel.AddMarkupContent(86, "<td class=\"mngmt_section_key\" b-yhy3qnpdec>Mode :</td>");
                    panel.OpenElement(87, "td");
                    panel.AddAttribute(88, "class", "mngmt_section_value");
                    panel.AddAttribute(89, "b-yhy3qnpdec");
                    // Mode is derived from IsSecondary: true shows Secondary, anything else shows
                    // Primary.
                    panel.AddContent(90, ViewModel.IsSecondary ? "Secondary" : "Primary");
                    panel.CloseElement();
                    panel.CloseElement();

                    panel.AddMarkupContent(91, "<br b-yhy3qnpdec>\r\n<br b-yhy3qnpdec>");
                    panel.AddMarkupContent(92, "<h2 b-yhy3qnpdec>Details</h2>");

                    panel.OpenElement(93, "tr");
                    panel.AddAttribute(94, "b-yhy3qnpdec");
                    panel.AddMarkupContent(95, "<td class=\"mngmt_section_key\" b-yhy3qnpdec>ID :</td>");
                    panel.OpenElement(96, "td");
                    panel.AddAttribute(97, "class", "mngmt_section_value");
                    panel.AddAttribute(98, "b-yhy3qnpdec");
                    // The ID shown here is the view model's EntityId, not the route parameter.
                    panel.AddContent(99, ViewModel.EntityId);
                    panel.CloseElement();
                    panel.CloseElement();

                    panel.OpenElement(101, "tr");
                    panel.AddAttribute(102, "b-yhy3qnpdec");
                    panel.AddMarkupContent(103, "<td class=\"mngmt_section_key\" b-yhy3qnpdec>Name :</td>");
                    panel.OpenElement(104, "td");
                    panel.AddAttribute(105, "class", "mngmt_section_value");
                    panel.AddAttribute(106, "b-yhy3qnpdec");
                    panel.AddContent(107, ViewModel.EntityName);
                    panel.CloseElement();
                    panel.CloseElement();

                    panel.OpenElement(109, "tr");
                    panel.AddAttribute(110, "b-yhy3qnpdec");
                    panel.AddMarkupContent(111, "<td class=\"mngmt_section_key\" b-yhy3qnpdec>Entity Type :</td>");
                    panel.OpenElement(112, "td");
                    panel.AddAttribute(113, "class", "mngmt_section_value");
                    panel.AddAttribute(114, "b-yhy3qnpdec");
                    panel.AddContent(115, ViewModel.EntityType);
                    panel.CloseElement();
                    panel.CloseElement();
                    panel.CloseElement();

                    panel.AddMarkupContent(116, "<br b-yhy3qnpdec>\r\n<br b-yhy3qnpdec>");
                    panel.AddMarkupContent(117, "<h2 b-yhy3qnpdec>Actions</h2>");
                    panel.OpenElement(118, "div");
                    panel.AddAttribute(119, "style", "width:200px;");
                    panel.AddAttribute(120, "b-yhy3qnpdec");
                    // The Actions stack sits in a 200-pixel-wide container and holds the Restart
                    // and Forget buttons.
                    panel.OpenComponent<MudStack>(121);
                    panel.AddAttribute(122, "ChildContent", (RenderFragment)(stack => {
                        stack.OpenComponent<MudButton>(123);
                        stack.AddComponentParameter(124, "Variant", Variant.Filled);
                        // Restart runs btn_Restart_Click, which forwards to the view model with no
                        // confirmation on this page.
                        stack.AddComponentParameter(125, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Restart_Click));
                        stack.AddComponentParameter(126, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M17.65 6.35C16.2 4.9 14.21 4 12 4c-4.42 0-7.99 3.58-7.99 8s3.57 8 7.99 8c3.73 0 6.84-2.55 7.730-6h-2.08c-.82 2.33-3.04 4-5.65 4-3.31 0-6-2.69-6-6s2.69-6 6-6c1.66 0 3.14.69 4.22 1.78L13 11h7V4l-2.35 2.35z\"/>".Replace("7.730-6", "7.73-6"));
                        stack.AddAttribute(127, "ChildContent", (RenderFragment)(content => content.AddContent(128, "Restart Entity")));
                        stack.CloseComponent();
                        stack.OpenComponent<MudButton>(130);
                        stack.AddComponentParameter(131, "Variant", Variant.Filled);
                        // Forget runs btn_Forget_Click, which leaves the page only when the view
                        // model reports the entity as forgotten.
                        stack.AddComponentParameter(132, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, btn_Forget_Click));
                        stack.AddComponentParameter(133, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zm2.46-7.12l1.41-1.41L12 12.59l2.12-2.12 1.41 1.41L13.41 14l2.12 2.12-1.41 1.41L12 15.41l-2.12 2.12-1.41-1.41L10.59 14l-2.13-2.12zM15.5 4l-1-1h-5l-1 1H5v2h14V4z\"/>");
                        stack.AddAttribute(134, "ChildContent", (RenderFragment)(content => content.AddContent(135, "Forget Entity")));
                        stack.CloseComponent();
                    }));
                    panel.CloseComponent();
                    panel.CloseElement();
                    panel.AddMarkupContent(136, "<br b-yhy3qnpdec>\r\n<br b-yhy3qnpdec>");
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
