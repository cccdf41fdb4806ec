/*
 * Turns a client method's reflected signature and its runtime argument values into the parts of an
 * HTTP request: a body object, a route path with placeholders filled in, a query string, a cookie
 * string and a header map. Each parameter is routed by its binding attribute, checked in a fixed
 * order: query, form, form file, headers, cookies, route, body. An unattributed first complex
 * argument becomes the body when the HTTP method allows one, and every other unattributed argument
 * goes to the query string. Complex values are serialized to JSON and their keys are usually
 * marked with "::json", while byte arrays become Base64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace Welbelio.Glow.SDK.Client
{
    internal static class RestParamBuilder
    {
        /// <summary>
        /// Parameters is read by the same index as the reflected parameters, so the argument values
        /// must be in declaration order. Extra query and cookie pairs are appended after the bound
        /// arguments.
        /// </summary>
        public static void buildParameters(JsonSerializerOptions jsonSettings,
                                           MethodInfo Action, Methods method,
                                           object[] Parameters,
                                           Dictionary<string, string> QueryStringExtras,
                                           Dictionary<string, string> CookiesExtras,
                                           out object Request, out string paramPath, out string QueryParams,
                                           out string CookiesParams, out Dictionary<string, string> HeaderParams, out bool isRaw)
        {
            // Every query pair ends with "&" and every cookie pair ends with "; ". These trailing
            // separators are left in the output strings.
            StringBuilder sb = new StringBuilder(), CookiesSb = new StringBuilder();
            // Once set, this keeps the first body-bound argument as Request, and later body
            // candidates are ignored.
            bool RequestSpecified = false;
            // All outputs start as null, and null means the call uses no value of that kind.
            paramPath = null;
            QueryParams = null;
            CookiesParams = null;
            Request = null;
            HeaderParams = null;
            isRaw = false;

            string[] pathSegTemplate = null;
            string[] pathSegments = null;
            var routeAttr = Action?.GetCustomAttribute<RouteMapAttribute>();
            if (routeAttr?.Template is string template)
            {
                // Empty entries are dropped, so "/users/{id}/" gives ["users","{id}"], and the
                // path is rebuilt later as "/users/{id}" with one leading slash.
                var segs = template.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                if (segs != null && segs.Length > 0)
                {
                    pathSegTemplate = segs;                       // { id } für Template
                    // The clone is filled with values while the template keeps the original
                    // placeholders, so each later route argument still finds its own "{key}".
                    pathSegments = (string[])segs.Clone();        // { id } für Runtime, wird gleich ersetzt
                }
            }

            ParameterInfo[] actionParameters = Action?.GetParameters();
            if (actionParameters != null && Parameters != null)
            {
                for (int I = 0; I < actionParameters.Length; I++)
                {
                    ParameterInfo argument = actionParameters[I];
                    string argumentName = argument.Name;
                    Type type = argument.ParameterType;
                    object param = Parameters[I];

                    // A nullable type such as int? is unwrapped to int, so it is classified the
                    // same way as its underlying type.
                    Type nullableOriginal = TryGetUnderlyingTypeNullableType(type);

                    // An argument counts as complex (IsRef) unless its type is in ModelAsString,
                    // is primitive or is an enum. Complex values are JSON-serialized instead of
                    // converted with ToString.
                    bool IsRef = !FireflyConstants.ModelAsString.Contains(nullableOriginal) && !nullableOriginal.IsPrimitive && !nullableOriginal.IsEnum;

                    FromBodyAttribute fromBody = argument.GetCustomAttribute<FromBodyAttribute>();
                    FromFormAttribute fromForm = argument.GetCustomAttribute<FromFormAttribute>();
                    FromFormFileAttribute fromFormFile = argument.GetCustomAttribute<FromFormFileAttribute>();
                    FromHeadersAttribute fromHeaders = argument.GetCustomAttribute<FromHeadersAttribute>();
                    FromQueryAttribute fromQuery = argument.GetCustomAttribute<FromQueryAttribute>();
                    FromCookiesAttribute fromCookies = argument.GetCustomAttribute<FromCookiesAttribute>();
                    FromRouteAttribute fromRoute = argument.GetCustomAttribute<FromRouteAttribute>();

                    // [FromQuery]
                    if (fromQuery != null)
                    {
                        string queryKey = fromQuery.Key ?? argumentName;
                        bool AsJsonMarked = false;
                        string AsString = param != null ? param.ToString() : null;
                        // The byte[] check comes before the IsRef check, so byte arrays become
                        // Base64 and never JSON.
                        if (type == typeof(byte[])) AsString = getBase64(param);
                        else if (IsRef && param != null)
                        {
                            AsString = JsonSerializer.Serialize(param, jsonSettings);
                            AsJsonMarked = true;
                            // With BindOnRoot and no explicit key, the JSON binds to the root. The
                            // key is "@root@" when this is the only parameter and "@root@.name"
                            // otherwise, and the "::json" marker is dropped.
                            if ((fromQuery.Key == null) && (fromQuery.BindOnRoot))
                            {
                                if (actionParameters.Length > 1) queryKey = "@root@." + argumentName;
                                else queryKey = "@root@";
                                AsJsonMarked = false;
                            }
                        }
                        // The "::json" suffix is added outside the escaping, so it stays literal.
                        // For example, key "filter" with JSON {"a":1} becomes
                        // "filter::json=%7B%22a%22%3A1%7D&".
                        sb.Append($"{Uri.EscapeDataString(queryKey)}{(AsJsonMarked ? "::json" : null)}={Uri.EscapeDataString(AsString ?? string.Empty)}&");
                    }
                    // [FromForm]
                    else if (fromForm != null)
                    {
                        // Form and form-file bindings stop the whole build with an exception.
                        throw new NotSupportedException("[FromForm] binding is not supported yet");
                    }
                    // [FormFile]
                    else if (fromFormFile != null)
                    {
                        throw new NotSupportedException("[FromFormFile] binding is not supported yet");
                    }
                    // [FromHeaders]
                    else if (fromHeaders != null)
                    {
                        string headerKey = fromHeaders.Key ?? argumentName;
                        bool AsJsonMarked = false;
                        string AsString = param != null ? param.ToString() : null;
                        if (type == typeof(byte[])) AsString = getBase64(param);
                        else if (IsRef && param != null)
                        {
                            AsString = JsonSerializer.Serialize(param, jsonSettings);
                            AsJsonMarked = true;
                        }
                        // The header map is created lazily, so it stays null when there are no
                        // header parameters. A repeated key overwrites the earlier value, and
                        // header values are not URI-escaped.
                        HeaderParams = HeaderParams ?? new Dictionary<string, string>();
                        HeaderParams[headerKey + (AsJsonMarked ? "::json" : null)] = AsString ?? string.Empty;
                    }
                    // [FromCookies]
                    else if (fromCookies != null)
                    {
                        string headerKey = fromCookies.Key ?? argumentName;
                        bool AsJsonMarked = false;
                        string AsString = param != null ? param.ToString() : null;
                        if (type == typeof(byte[])) AsString = getBase64(param);
                        else if (IsRef && param != null)
                        {
                            AsString = JsonSerializer.Serialize(param, jsonSettings);
                            AsJsonMarked = true;
                        }
                        // Cookie names and values are URI-escaped in the same way as query pairs.
                        CookiesSb.Append($"{Uri.EscapeDataString(headerKey)}{(AsJsonMarked ? "::json" : null)}={Uri.EscapeDataString(AsString ?? string.Empty)}; ");
                    }
                    // [FromRoute]
                    else if (fromRoute != null)
                    {
                        string headerKey = fromRoute.Key ?? argumentName;
                        string AsString = param != null ? param.ToString() : null;
                        if (type == typeof(byte[])) AsString = getBase64(param);
                        else if (IsRef && param != null)
                        {
                            // Route values never get a "::json" marker, so a complex value is
                            // placed in the segment as escaped JSON text.
                            AsString = JsonSerializer.Serialize(param, jsonSettings);
                        }
                        if ((pathSegments != null) && (pathSegTemplate != null))
                        {
                            // Nur die Platzhalter mit genau diesem Key ersetzen
                            for (int S = 0; S < pathSegTemplate.Length; S++)
                            {
                                // Only a segment exactly equal to "{key}" matches, and the loop
                                // stops at the first match. When nothing matches, or there is no
                                // route template, the value is not placed anywhere.
                                if (pathSegTemplate[S] == "{" + headerKey + "}")
                                {
                                    pathSegments[S] = Uri.EscapeDataString(AsString);
                                    break;
                                }
                            }
                        }
                    }
                    // [FromBody]
                    else if (fromBody != null)
                    {
                        if (!RequestSpecified)
                        {
                            Request = Parameters[I];
                            // Raw tells the caller to send the body as it is rather than serialize
                            // it.
                            isRaw = fromBody?.Raw ?? false;
                        }
                        RequestSpecified = true;
                    }
                    // try default
                    else if ((I == 0) && (IsRef))
                    {
                        // Only the first parameter can be an implicit body, and only if it is
                        // complex. Whether the HTTP method allows a body decides between body and
                        // query string.
                        if (GlowSDKAbstractionsExtensions.AllowsBody(method))
                        {
                            if (!RequestSpecified)
                            {
                                Request = Parameters[I];
                                // fromBody is always null in this branch, so an implicit body is
                                // never raw.
                                isRaw = fromBody?.Raw ?? false;
                            }
                            RequestSpecified = true;
                        }
                        else
                        {
                            bool AsJsonMarked = false;
                            // The value starts as null here, not ToString, because the argument is
                            // known to be complex.
                            string AsString = null;
                            if (type == typeof(byte[])) AsString = getBase64(param);
                            else if (param != null)
                            {
                                AsString = JsonSerializer.Serialize(param, jsonSettings);
                                AsJsonMarked = true;
                            }
                            sb.Append($"{Uri.EscapeDataString(argumentName)}{(AsJsonMarked ? "::json" : null)}={Uri.EscapeDataString(AsString ?? string.Empty)}&");
                        }
                    }
                    // default
                    else
                    {
                        bool AsJsonMarked = false;
                        // Unattributed simple arguments use the parameter name as the query key,
                        // so int page = 2 gives "page=2&".
                        string AsString = param != null ? param.ToString() : null;
                        if (type == typeof(byte[])) AsString = getBase64(param);
                        else if (IsRef && param != null)
                        {
                            AsString = JsonSerializer.Serialize(param, jsonSettings);
                            AsJsonMarked = true;
                        }
                        sb.Append($"{Uri.EscapeDataString(argumentName)}{(AsJsonMarked ? "::json" : null)}={Uri.EscapeDataString(AsString ?? string.Empty)}&");
                    }

                }
            }

            // Extra keys are trimmed, keys that are blank or whitespace are skipped, and extras
            // never get a "::json" marker.
            if (QueryStringExtras != null)
            {
                foreach (var q in QueryStringExtras)
                {
                    if (!string.IsNullOrWhiteSpace(q.Key))
                        sb.Append($"{Uri.EscapeDataString(q.Key.Trim())}={Uri.EscapeDataString(q.Value ?? string.Empty)}&");
                }
            }

            if (CookiesExtras != null)
            {
                foreach (var c in CookiesExtras)
                {
                    if (!string.IsNullOrWhiteSpace(c.Key))
                        CookiesSb.Append($"{Uri.EscapeDataString(c.Key.Trim())}={Uri.EscapeDataString(c.Value ?? string.Empty)}; ");
                }
            }

            // Empty builders leave QueryParams and CookiesParams null instead of an empty string.
            if (sb.Length > 0) QueryParams = sb.ToString();
            if (CookiesSb.Length > 0) CookiesParams = CookiesSb.ToString();

            // paramPath is set only when a route template had segments. A placeholder with no
            // matching route argument stays in the path as literal "{name}".
            if ((pathSegments != null) && (pathSegments.Length > 0))
            {
                paramPath = "/" + string.Join("/", pathSegments);
            }
        }

        /// <summary>
        /// This is true only for a closed Nullable&lt;T&gt; such as int?, not for reference types.
        /// </summary>
        private static bool IsNullable(Type type) => type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        private static Type TryGetUnderlyingTypeNullableType(Type type)
        {
            if (!IsNullable(type)) return type;
            return Nullable.GetUnderlyingType(type);
        }
        /// <summary>
        /// Returns null for anything other than a byte array, including null, and the callers then
        /// send an empty string.
        /// </summary>
        private static string getBase64(object obj)
        {
            if (obj is byte[] bytes)
                return Convert.ToBase64String(bytes);
            return null;
        }
    }
}
