/*
 * Extension helpers for Blazor components that read the current page's query string through
 * NavigationManager, as a raw collection, as one string, or parsed into string, int, long, bool or
 * decimal, and that turn text into HTML-encoded markup ending with a line break.
 */
using System.Collections.Specialized;
using System.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;

namespace Welbelio.Glow.Blaze;

public static class Extentions
{
    public static NameValueCollection QueryString(this NavigationManager navigationManager)
    {
        // The query comes from the absolute current URI, and HttpUtility decodes percent escapes;
        // for a repeated key, the collection indexer joins the values with commas, and a missing
        // key yields null.
        return HttpUtility.ParseQueryString(new Uri(navigationManager.Uri).Query);
    }

    public static string QueryString(this NavigationManager navigationManager, string key)
    {
        return navigationManager.QueryString()[key];
    }

    /// <summary>
    /// Try to get a query string parameter and parse it as type T.
    /// </summary>
    public static T TryGetQueryParameterOrDefault<T>(this NavigationManager navManager, string key, T Default = default)
    {
        // Default is returned both when the key is absent and when its text does not parse as T.
        if (navManager.TryGetQueryParameter<T>(key, out var val))
            return val;

        return Default;
    }

    /// <summary>
    /// Try to get a query string parameter and parse it as type T.
    /// </summary>
    public static bool TryGetQueryParameter<T>(this NavigationManager navManager, string key, out T value)
    {
        var uri = navManager.ToAbsoluteUri(navManager.Uri);
        var query = QueryHelpers.ParseQuery(uri.Query);

        // A repeated key arrives as several values, and turning them into text joins them with
        // commas, so ?n=1&n=2 gives "1,2", which fails the int parse and returns false.
        if (query.TryGetValue(key, out var rawValue))
        {
            // Handle supported types: string, int, long, bool, decimal
            if (typeof(T) == typeof(string))
            {
                value = (T)(object)rawValue.ToString();
                return true;
            }
            // Any T outside these five types, or a value that fails to parse, falls through to
            // default and false.
            if (typeof(T) == typeof(int) && int.TryParse(rawValue, out var intVal))
            {
                value = (T)(object)intVal;
                return true;
            }
            if (typeof(T) == typeof(long) && long.TryParse(rawValue, out var longVal))
            {
                value = (T)(object)longVal;
                return true;
            }
            if (typeof(T) == typeof(bool) && bool.TryParse(rawValue, out var boolVal))
            {
                value = (T)(object)boolVal;
                return true;
            }
            if (typeof(T) == typeof(decimal) && decimal.TryParse(rawValue, out var decimalVal))
            {
                value = (T)(object)decimalVal;
                return true;
            }
        }

        value = default;
        return false;
    }

    public static MarkupString AppendBreakLineIfNotEmpty(this string str)
    {
        // Null or whitespace-only input yields an empty MarkupString instead of a lone break.
        if (string.IsNullOrWhiteSpace(str))
            return default;

        // The text is HTML-encoded before the literal tag is appended, so "a<b" becomes "a&lt;b
        // <br/>".
        return (MarkupString)(HttpUtility.HtmlEncode(str) + " <br/>");
    }
}
