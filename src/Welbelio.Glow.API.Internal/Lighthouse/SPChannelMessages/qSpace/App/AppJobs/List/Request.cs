/*
 * Request message for listing app job queues, sent as a MessagePack map whose keys are the Key
 * strings, so those strings, not the property names, are what both sides must agree on. Defaults
 * are Project scope, no ForService, no service list and zero metrics samples.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {           
        [Key("Scope")]             public GlowAppScope Scope              { get; set; } = GlowAppScope.Project;
        [Key("ForService")]        public string       ForService         { get; set; } = null;
        [Key("GetAvailableServices")]     
                                   public bool         GetAvailableServices{ get; set; } = false;
        [Key("MetricsSamples")]    public int          MetricsSamples     { get; set; } = 0;
    }

}
