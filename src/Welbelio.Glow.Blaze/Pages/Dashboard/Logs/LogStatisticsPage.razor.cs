/*
 * Shows per-log-level counts from one quantum space's logging database, loaded once during
 * initialization and rendered as a small table with a total. Initialization ensures the quantum
 * space and pushes a breadcrumb. It then awaits LogStatisticsViewModel.LoadStatistics with a token
 * from the page's own CancellationTokenSource, which OnDispose cancels. Rendering reads the Rays_
 * counters straight from the view model, and each hand-built element carries the CssScope
 * attribute so scoped styles apply to it.
 */
#nullable disable
namespace Welbelio.Glow.Blaze.Pages.Dashboard.Logs
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.Extensions.Logging;
    using MudBlazor;
    using Welbelio.Glow.Base.Blaze.ViewModels;
    using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs;

    [Authorize]
    [Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Logs/Statistics")]
    public class LogStatisticsPage :
        Welbelio.Glow.Base.GUI.PageBase<Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs.LogStatisticsViewModel>
    {
        /// <summary>
        /// Added as a bare attribute to each element this class builds, so stylesheet rules scoped
        /// to this attribute match them.
        /// </summary>
        const string CssScope = "b-thhb71orf0";

        CancellationTokenSource cancellationTokenSource;

        public static string BuildURI(long QuantumSpace)
            => Welbelio.Glow.Base.GUI.BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Logs", "Statistics" }, Array.Empty<(string, object)>());

        [Inject]
        private ILogger<LogPurgePage> logger { get; set; }

        [Parameter]
        public long QuantumSpace { get; set; }

        protected override LogStatisticsViewModel ConstructViewModel()
            => new LogStatisticsViewModel(this, this.ConnectionManager);

        protected override async Task OnInitializedAsync()
        {
            await StartOperation("LOGS", "");
            try
            {
                BusyStatusMsg = $"Setting up Quantum Space...";
                await this.EnsureQuantumSpace(this.QuantumSpace);

                PushBreadcrumb("Log Statistics", "/img/Statistics.png");

                // Any earlier source is cancelled and disposed before a new one is made; each call
                // is wrapped so a failure such as ObjectDisposedException from an already disposed
                // source is ignored.
                try { cancellationTokenSource?.Cancel(); } catch { }
                try { cancellationTokenSource?.Dispose(); } catch { }
                cancellationTokenSource = new CancellationTokenSource();

                BusyStatusMsg = $"Computing logging database statistics...";
                // The token is cancelled in OnDispose, so leaving the page mid-load stops the
                // query without showing an error or navigating back.
                await ViewModel.LoadStatistics(cancellationTokenSource.Token);

                // Reached only if LoadStatistics finishes. Cancellation requested through this
                // page's source is swallowed by the filtered catch, with no error shown and no
                // MarkInitialized.
                MarkInitialized();
            }
            catch (OperationCanceledException) when (cancellationTokenSource?.IsCancellationRequested == true)
            {
            }
            catch (Exception ex)
            {
                // Other failures, including an OperationCanceledException not requested through
                // this page's source, show the error and leave the page; EndOperation still runs
                // in finally.
                await ShowOperationError(ex);
                await GoBack();
            }
            finally { await EndOperation(); }
        }

        protected override void OnDispose()
        {
            // Cancel comes before Dispose so a still-running LoadStatistics sees the request, and
            // base.OnDispose runs last.
            try { cancellationTokenSource?.Cancel(); } catch { }
            try { cancellationTokenSource?.Dispose(); } catch { }
            base.OnDispose();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Welbelio.Glow.Blaze.Components.PageTitleEx>(0);
            builder.AddComponentParameter(1, "Icon", "/img/Statistics.png");
            builder.AddComponentParameter(2, "Title", "Log Statistics");
            builder.CloseComponent();

            builder.AddMarkupContent(3, $"<div class=\"page_toolbar\" {CssScope}></div>");

            builder.OpenComponent<MudStack>(4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudText>(6);
                content.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, "Log statistics per log-level")));
                content.CloseComponent();

                // Label and value pairs for the six log levels, read from the view model on every
                // render; the values are typed object so AddContent renders whatever type the
                // counters have.
                var rows = new (string Label, object Value)[]
                {
                    ("Trace", ViewModel.Rays_LogLevel_Trace),
                    ("Debug", ViewModel.Rays_LogLevel_Debug),
                    ("Information", ViewModel.Rays_LogLevel_Information),
                    ("Warning", ViewModel.Rays_LogLevel_Warning),
                    ("Error", ViewModel.Rays_LogLevel_Error),
                    ("Critical", ViewModel.Rays_LogLevel_Critical),
                };

                content.OpenElement(10, "table");
                content.AddAttribute(11, CssScope);
                // Each iteration reuses the same sequence numbers, which is how the renderer's
                // diff expects sibling elements produced by a loop.
                foreach (var row in rows)
                {
                    content.OpenElement(12, "tr");
                    content.AddAttribute(13, CssScope);

                    content.OpenElement(14, "td");
                    content.AddAttribute(15, "class", "key");
                    content.AddAttribute(16, CssScope);
                    content.AddContent(17, $"{row.Label} : ");
                    content.CloseElement();

                    content.OpenElement(18, "td");
                    content.AddAttribute(19, "class", "value");
                    content.AddAttribute(20, CssScope);
                    content.AddContent(21, row.Value);
                    content.CloseElement();

                    content.CloseElement();
                }
                content.CloseElement();

                // Raw markup bypasses AddAttribute, so CssScope is written into each tag by hand.
                content.AddMarkupContent(59, $"<br {CssScope}>\r\n    <br {CssScope}>");

                content.OpenElement(60, "div");
                content.AddAttribute(61, "style", "font-size:1.0rem;");
                content.AddAttribute(62, CssScope);
                content.AddContent(63, "Total : ");
                // Rays_ALL is shown as the view model gives it, not summed from the rows above.
                content.AddContent(64, ViewModel.Rays_ALL);
                content.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
