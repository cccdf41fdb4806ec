/*
 * Bit flags for a log entry, stored in a short; the seven bits take the values 1 through 64, so
 * any combination fits.
 */
using System;

namespace Welbelio.Glow.SDK.Lighthouse.API
{
    [Flags]
    public enum LogEntryFlags : short
    {
        None            = 0,
        Enrichment      = 1 << 0,
        Ephemeral       = 1 << 1,
        ClientSide      = 1 << 2,
        HasProperties   = 1 << 3,
        HasTraceData    = 1 << 4,
        IsOrphan        = 1 << 5,
        IsConsoleLog    = 1 << 6,
    }
}
