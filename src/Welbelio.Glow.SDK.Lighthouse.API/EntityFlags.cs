/*
 * Bit flags for an entity's mode; the two bits, 1 and 2, can be combined.
 */
using System;

namespace Welbelio.Glow.SDK.Lighthouse.API
{
    [Flags]
    public enum EntityFlags
    {
        None                = 0,
        IsPrimaryMode       = 1,
        IsSecondaryMode     = 1 << 1,
    }
}
