/*
 * Combinable uint bit flags, one bit per logging option; LogRequestBody | LogResponseBody gives
 * 0x006, and None (0) sets no option.
 */
#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Prism
{
    using System;
    using System.ComponentModel;

    [Flags, EditorBrowsable(EditorBrowsableState.Never)]
    public enum LoggingFlags : UInt32
    {
         None = 0x000,
         LogStaticContentRequests = 0x001,
         LogRequestBody = 0x002,
         LogResponseBody = 0x004,
    }
}

#pragma warning restore 1591
