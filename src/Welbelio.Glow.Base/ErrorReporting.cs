using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Channels;
using System.Threading.Tasks;
using Welbelio.Glow.SDK.Client.REST;
using Welbelio.Services.Glow.Report.v1.API.DataModels;
using Welbelio.Services.Glow.Report.v1.API.Modules;

namespace Welbelio.Glow.Base
{
    /// <summary>
    /// Sends the trace lines DebugEx raises for reporting (of the chosen trace types) to the report
    /// service, and asks that service for the latest version, through the Report v1 contracts.
    /// Nothing is sent while ReportErrors is false.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ErrorReporting
    {
        public enum Platform
        {
            Windows,
        }

        /// <summary>
        /// Address of the report service. A setting: the GLOW_REPORT_SERVICE_URI environment
        /// variable overrides the default, and it may be set before the first report or check.
        /// </summary>
        public static string ServiceUri { get; set; } =
            Environment.GetEnvironmentVariable("GLOW_REPORT_SERVICE_URI")?.TrimOrNull() ?? "https://services.glow.example";

        public bool ReportErrors { get; set; }

        private readonly string source;
        private readonly string version;
        private readonly int productId;
        private readonly int licenseType;
        private readonly ulong userId;
        private readonly DebugEx.eTraceType traceTypesToReport;
        private readonly Platform? platform;

        private readonly Lazy<GlowRestClient> client = new(() => GlowRestClient.FromBaseUri(ServiceUri));

        // Lines wait here for the single sender; when the service is slow the oldest are dropped.
        private readonly Channel<(DebugEx.eTraceType type, string line)> pending =
            Channel.CreateBounded<(DebugEx.eTraceType, string)>(new BoundedChannelOptions(100) { FullMode = BoundedChannelFullMode.DropOldest, SingleReader = true });

        public ErrorReporting(string source, string version, Platform platform)
            : this(source, version, API.Internal.Constants.ProductID_Blaze, 0, 0, DebugEx.eTraceType.Error | DebugEx.eTraceType.Critical | DebugEx.eTraceType.Assert)
        {
            this.platform = platform;
        }

        public ErrorReporting(string source, string version, int productId, int licenseType, ulong userId, DebugEx.eTraceType traceTypesToReport)
        {
            this.source = source;
            this.version = version;
            this.productId = productId;
            this.licenseType = licenseType;
            this.userId = userId;
            this.traceTypesToReport = traceTypesToReport;

            DebugEx.ReportLine += onReportLine;
            _ = Task.Run(sendWorker);
        }

        /// <summary>
        /// Asks the report service for the latest version of this product (on the given update
        /// channel, or the default one) and logs when it differs from the running version.
        /// </summary>
        public async Task<VersionReport?> GetVersionAsync(string? channelId = null)
        {
            var report = await client.Value
                .Call<ReportRequest, VersionReport>(UpdateCheck.GetLatestVersion, newRequest(0, null, channelId))
                .InvokeAsync()
                .ConfigureAwait(false);

            if (report?.Version is { } latest && latest != version)
                DebugEx.TraceLog($"[{source}] Version {latest} is available (running {version}). {report.InformMessage}");

            return report;
        }

        private void onReportLine(DebugEx.eTraceType type, string line)
        {
            if (!ReportErrors || (type & traceTypesToReport) == 0)
                return;

            pending.Writer.TryWrite((type, line));
        }

        private async Task sendWorker()
        {
            await foreach (var (type, line) in pending.Reader.ReadAllAsync().ConfigureAwait(false))
            {
                // A failed send is dropped silently: tracing it would report it again.
                try
                {
                    await client.Value
                        .Call<ReportRequest, bool>(ErrorReport.Report, newRequest((int)type, line, null))
                        .InvokeAsync()
                        .ConfigureAwait(false);
                }
                catch { }
            }
        }

        private ReportRequest newRequest(int reportType, string? message, string? channelId)
        {
            var extraInfo = new Dictionary<string, object> { ["Source"] = source };
            if (platform.HasValue)
                extraInfo["Platform"] = platform.Value.ToString();

            return new ReportRequest
            {
                UserID = userId,
                ChannelId = channelId,
                ProductVersion = version,
                ProductId = productId,
                LicenseType = licenseType,
                ReportType = reportType,
                Message = message,
                ExtraInfo = extraInfo,
            };
        }
    }
}
