/*
 * Request message for listing app state machines. MessagePack encodes it as a map keyed by
 * property name, so renaming a property changes the wire format.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.List
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public GlowAppScope Scope { get; set; }
        public string? ForService { get; set; }
        public bool GetAvailableServices { get; set; }
        public int MetricsSamples { get; set; }
    }
}
