using System.Collections.Frozen;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Prism
{
    /// <summary>
    /// Cached names of the SDK methods: ToStringFast is the enum's name, ToStringFastWithColon the
    /// "{method}:" prefix of the router's action keys (the same text as $"{m}:" where they are added).
    /// </summary>
    internal static class MethodsExtensions
    {
        private static readonly FrozenDictionary<Methods, string> names =
            Enum.GetValues<Methods>().Distinct().ToDictionary(m => m, m => m.ToString()).ToFrozenDictionary();
        private static readonly FrozenDictionary<Methods, string> namesWithColon =
            names.ToDictionary(kv => kv.Key, kv => kv.Value + ":").ToFrozenDictionary();

        public static string ToStringFast(this Methods method)
            => names.TryGetValue(method, out var name) ? name : method.ToString();

        public static string ToStringFastWithColon(this Methods method)
            => namesWithColon.TryGetValue(method, out var name) ? name : method.ToString() + ":";
    }
}
