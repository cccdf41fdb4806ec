using System.Globalization;
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Base.GUI
{
    /// <summary>
    /// Small helpers shared by the console pages: page addresses, line breaks in markup, and the
    /// icons for incidents, entities and log levels.
    /// </summary>
    public static class BlazorHelpers
    {
        /// <summary>
        /// Joins the parts into an app-relative address, each part escaped and written in the
        /// invariant culture. For example ("QuantumSpace", 5, "Dashboard") gives
        /// "/QuantumSpace/5/Dashboard"; "/" alone gives "/".
        /// </summary>
        public static string BuildUri(params object[] parts) => BuildUri(parts, Array.Empty<(string, object)>());

        /// <summary>
        /// As above, with query parameters appended; parameters whose value is null are left out.
        /// </summary>
        public static string BuildUri(object[] parts, params (string Name, object Value)[] query)
        {
            var sb = new StringBuilder();
            foreach (var part in parts ?? Array.Empty<object>())
            {
                var s = toInvariantString(part)?.Trim('/');
                if (string.IsNullOrEmpty(s))
                    continue;
                sb.Append('/').Append(Uri.EscapeDataString(s));
            }
            if (sb.Length == 0)
                sb.Append('/');

            char sep = '?';
            foreach (var (name, value) in query ?? Array.Empty<(string, object)>())
            {
                var s = toInvariantString(value);
                if (name == null || s == null)
                    continue;
                sb.Append(sep).Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(s));
                sep = '&';
            }
            return sb.ToString();
        }

        private static string toInvariantString(object value) => value switch
        {
            null => null,
            string s => s,
            bool b => b ? "true" : "false",
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString(),
        };

        /// <summary>
        /// Sets one query parameter of the address, replacing any value it had; a null value removes
        /// it. The path and the other parameters stay as they are.
        /// </summary>
        public static string ReplaceQueryParamInUri(string uri, string key, string value)
        {
            if (uri == null)
                return null;
            var fragment = "";
            var hashIdx = uri.IndexOf('#');
            if (hashIdx >= 0)
            {
                fragment = uri.Substring(hashIdx);
                uri = uri.Substring(0, hashIdx);
            }
            var qIdx = uri.IndexOf('?');
            var path = qIdx >= 0 ? uri.Substring(0, qIdx) : uri;
            var query = qIdx >= 0 ? QueryHelpers.ParseQuery(uri.Substring(qIdx)) : new Dictionary<string, Microsoft.Extensions.Primitives.StringValues>();

            var result = new StringBuilder(path);
            char sep = '?';
            foreach (var kv in query)
            {
                if (string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase))
                    continue;
                foreach (var v in kv.Value)
                {
                    result.Append(sep).Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(v ?? ""));
                    sep = '&';
                }
            }
            if (value != null)
                result.Append(sep).Append(Uri.EscapeDataString(key)).Append('=').Append(Uri.EscapeDataString(value));
            return result.Append(fragment).ToString();
        }

        /// <summary>
        /// Returns the new parameter value and sets changed when it differs from the current one;
        /// changed is never reset, so several calls can share one flag.
        /// </summary>
        public static T UpdateParameter<T>(T current, T value, ref bool changed)
        {
            if (!EqualityComparer<T>.Default.Equals(current, value))
                changed = true;
            return value;
        }

        /// <summary>
        /// Splits the text into lines (\r\n, \n or \r) and joins them with the line break markup.
        /// With htmlEncode the lines are encoded first; otherwise the text is taken as markup.
        /// </summary>
        public static MarkupString LineBreak(string text, StringSplitOptions options = StringSplitOptions.None, bool htmlEncode = false, string lineBreak = "<br/>")
        {
            if (text == null)
                return new MarkupString(null);
            var lines = text.Split(new[] { "\r\n", "\n", "\r" }, options);
            return LineBreakJoin(lines, htmlEncode, lineBreak);
        }

        public static MarkupString LineBreakJoin(IEnumerable<string> lines, bool htmlEncode = false, string lineBreak = "<br/>")
        {
            if (lines == null)
                return new MarkupString(null);
            return new MarkupString(string.Join(lineBreak, htmlEncode ? lines.Select(l => WebUtility.HtmlEncode(l)) : lines));
        }

        /// <summary>
        /// Reads the width of the document body through the page script; 0 when the call fails.
        /// </summary>
        public static async ValueTask<float> GetDocumentBodyWidth(IJSRuntime JSRuntime)
        {
            try
            {
                return await JSRuntime.InvokeAsync<float>("GetDocumentBodyWidth");
            }
            catch
            {
                return 0f;
            }
        }

        public static bool hasIncident(IncidentTypes? incident) => incident.HasValue;

        /// <summary>
        /// White with no incident or below warning, orange from warning, red from error.
        /// </summary>
        public static string getIncidentSirenIcon(IncidentTypes? incident)
        {
            if (incident == null || incident < IncidentTypes.Warning)
                return "/img/Siren_On_White.png";
            if (incident < IncidentTypes.Error)
                return "/img/Siren_On_Orange.png";
            return "/img/Siren_On_Red.png";
        }

        /// <summary>
        /// The same icons as the incident level pickers use.
        /// </summary>
        public static string GetIncidentIcon(IncidentTypes incident)
        {
            if (incident >= IncidentTypes.Fatal)
                return "/img/Siren_On_Red.png";
            if (incident >= IncidentTypes.Error)
                return "/img/Error.png";
            if (incident >= IncidentTypes.ServiceException)
                return "/img/Exception.png";
            if (incident >= IncidentTypes.Warning)
                return "/img/Warning.png";
            return "/img/Information.png";
        }

        /// <summary>
        /// The same icons as the log level pickers use.
        /// </summary>
        public static string GetLogLevelIcon(LogLevel level) => level switch
        {
            LogLevel.Trace => "/img/dark/trace2.png",
            LogLevel.Debug => "/img/Debug.png",
            LogLevel.Information => "/img/Information.png",
            LogLevel.Warning => "/img/Warning.png",
            LogLevel.Error => "/img/Error.png",
            LogLevel.Critical => "/img/Siren_On_Red.png",
            _ => null,
        };

        /// <summary>
        /// The icon of an entity type; an entity type without its own icon gets the generic entity
        /// icon when useGenericIcon is set, else null.
        /// </summary>
        public static string GetEntityIcon(EntityTypes entityType, bool useGenericIcon) => entityType switch
        {
            EntityTypes.Lighthouse => "/img/Lighthouse.png",
            EntityTypes.Firefly => "/img/Firefly.png",
            EntityTypes.Kaleidoscope => "/img/Kaleidoscope.png",
            EntityTypes.Prism => "/img/Prism.png",
            EntityTypes.Service => "/img/Service.png",
            EntityTypes.Endpoint => "/img/endpoint.png",
            _ => useGenericIcon ? "/img/Entity.png" : null,
        };

        /// <summary>
        /// The entity type given by name (case-insensitive), as the log and entity lists carry it.
        /// </summary>
        public static string GetEntityIcon(string entityType, bool useGenericIcon)
        {
            if (Enum.TryParse<EntityTypes>(entityType, true, out var type))
                return GetEntityIcon(type, useGenericIcon);
            return useGenericIcon ? "/img/Entity.png" : null;
        }
    }
}
