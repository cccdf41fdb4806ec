/*
 * Kinds of generic stored user data; Unknown is 0, which an unset value holds.
 */
namespace Welbelio.Glow.SDK.Lighthouse.API
{
    public enum UserGenericDataTypes
    {
        Unknown,
        SavedLogfilter,
    }
}
