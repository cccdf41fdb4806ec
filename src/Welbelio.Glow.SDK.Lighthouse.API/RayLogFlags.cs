/*
 * Bit flags on a log ray, such as which components supplied its logs; the eight bits run from 1 to
 * 128 and combine, so IsNew | HasLogsFromFirefly is 1 | 4 = 5.
 */
using System;

namespace Welbelio.Glow.SDK.Lighthouse.API
{
    [Flags]
    public enum RayLogFlags : int
    {
        None                    = 0,
        IsNew                   = 1,
        IsMark                  = 1 << 1,
        HasLogsFromFirefly      = 1 << 2,
        HasLogsFromPrism        = 1 << 3,
        HasLogsFromKaleidoscope = 1 << 4,
        HasLogsFromLighthouse   = 1 << 5,
        HasLogsFromClient       = 1 << 6,
        IsOrphan                = 1 << 7,
    }
}
