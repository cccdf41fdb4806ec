using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

/// <summary>
/// Formatting helpers shared by the console's view models: date patterns, unit factorizers for
/// the metric figures and the rendering of log message templates.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class Helpers
{
    /// <summary>
    /// Day, date and time down to five fractional-second digits, e.g.
    /// "Friday, March 1, 2024 2:05:09.12345 PM".
    /// </summary>
    public const string FullDateTimePattern = "dddd, MMMM d, yyyy h:mm:ss.fffff tt";

    /// <summary>
    /// For a value in MB: the factor to multiply it by and the unit to show it in.
    /// For example 512 gives (1, "MB") and 2048 gives (1/1024, "GB").
    /// </summary>
    public static (float factor, string unit) MemoryValueFactorizer(float valueMB)
    {
        if (valueMB >= 1024f * 1024f) return (1f / (1024f * 1024f), "TB");
        if (valueMB >= 1024f) return (1f / 1024f, "GB");
        return (1f, "MB");
    }

    /// <summary>
    /// For a byte count: the factor to multiply it by and the unit to show it in.
    /// For example 800 gives (1, "B") and 3 000 000 gives (1/1024², "MB").
    /// </summary>
    public static (float factor, string unit) NetworkValueFactorizer(float valueBytes)
    {
        if (valueBytes >= 1024f * 1024f * 1024f) return (1f / (1024f * 1024f * 1024f), "GB");
        if (valueBytes >= 1024f * 1024f) return (1f / (1024f * 1024f), "MB");
        if (valueBytes >= 1024f) return (1f / 1024f, "KB");
        return (1f, "B");
    }

    /// <summary>
    /// Fills the {Name} placeholders of a log message template with the entry's properties.
    /// A placeholder without a property stays as written; {{ and }} stand for single braces.
    /// </summary>
    public static string CompileLogMessage(string? template, Dictionary<string, string>? properties)
    {
        var parts = CompileLogMessageParts(template, properties);
        var sb = new StringBuilder();
        foreach (var part in parts)
            sb.Append(part.Text);
        return sb.ToString();
    }

    /// <summary>
    /// Splits a log message template into its plain text and its placeholders. A placeholder part
    /// has IsKey set, the property name in Tag and the property value (or the placeholder itself
    /// when the property is missing) in Text.
    /// </summary>
    public static List<LogMessagePart> CompileLogMessageParts(string? template, Dictionary<string, string>? properties)
    {
        var parts = new List<LogMessagePart>();
        if (string.IsNullOrEmpty(template)) return parts;

        var text = new StringBuilder();
        int i = 0;
        while (i < template.Length)
        {
            char c = template[i];
            if ((c == '{' || c == '}') && i + 1 < template.Length && template[i + 1] == c)
            {
                text.Append(c);
                i += 2;
                continue;
            }

            int end = c == '{' ? template.IndexOf('}', i + 1) : -1;
            if (end < 0)
            {
                text.Append(c);
                i++;
                continue;
            }

            if (text.Length > 0)
            {
                parts.Add(new LogMessagePart { Text = text.ToString() });
                text.Clear();
            }

            string placeholder = template.Substring(i, end - i + 1);
            string key = placeholder.Substring(1, placeholder.Length - 2);
            // {@Name} / {$Name} mark how the value was captured, {Name:format} and {Name,width} how it
            // was laid out; the property is stored under the bare name.
            if (key.Length > 0 && (key[0] == '@' || key[0] == '$')) key = key.Substring(1);
            int cut = key.IndexOfAny([':', ',']);
            if (cut >= 0) key = key.Substring(0, cut);

            string? value = null;
            bool found = properties is not null && properties.TryGetValue(key, out value);
            parts.Add(new LogMessagePart
            {
                IsKey = true,
                Tag = key,
                Text = found ? value ?? "null" : placeholder,
                Color = found ? LogValueColor(value) : LogMissingValueColor,
            });
            i = end + 1;
        }

        if (text.Length > 0)
            parts.Add(new LogMessagePart { Text = text.ToString() });

        return parts;
    }

    private const string LogMissingValueColor = "#9e9e9e";

    /// <summary>
    /// Numbers, booleans/null and text each get their own color.
    /// </summary>
    private static string LogValueColor(string? value)
    {
        if (value is null || value == "null" || bool.TryParse(value, out _)) return "#1e88e5";
        if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) return "#8e24aa";
        return "#00897b";
    }
}
