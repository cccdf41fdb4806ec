using Microsoft.NET.StringTools;

namespace MessagePack.Formatters
{
    public sealed partial class StringValuesInterningFormatter
    {
        /// <summary>
        /// Reads one string and interns it weakly, so repeated header values share one instance.
        /// </summary>
        private static string? ReadEntry(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            var s = reader.ReadString();
            return s is null ? null : Strings.WeakIntern(s);
        }
    }
}
