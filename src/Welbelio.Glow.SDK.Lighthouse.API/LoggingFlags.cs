/*
 * A bit-flag enum whose only member is None, with value 0.
 */
using System;

namespace Welbelio.Glow.SDK.Lighthouse.API
{
    [Flags]
    public enum LoggingFlags
    {
        None = 0,
    }
}
