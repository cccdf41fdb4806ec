/*
 * Two run modes; Primary is 0, which an unset value holds.
 */
namespace Welbelio.Glow.SDK.Lighthouse.API
{
    public enum LighthouseMode
    {
        Primary,
        Secondary,
    }
}
