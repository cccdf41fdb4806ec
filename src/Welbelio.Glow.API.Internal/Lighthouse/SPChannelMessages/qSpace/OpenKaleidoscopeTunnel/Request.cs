/*
 * Defines a tunnel-opening request that names a TunnelType, the service to attach to in
 * AttachingToService, and an optional Prism Schema under the Debugger_PrismSchema key.
 */
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenKaleidoscopeTunnel;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType 
{
    [global::MessagePack.KeyAttribute ("TunnelType")]
    public TunnelTypes TunnelType { get; set; }

    [global::MessagePack.KeyAttribute ("AttachingToService")]
    public string AttachingToService { get; set; } 
    

    [global::MessagePack.KeyAttribute ("Debugger_PrismSchema")]
    public global::Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema? Debugger_PrismSchema { get; set; } 


    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public enum TunnelTypes
    {
        /// <summary>
        /// Zero is the enum default, so a request whose TunnelType is never set is sent as Unknown;
        /// enums travel as their integer, and Debugging, value 1, is the only other member.
        /// </summary>
        Unknown = 0,
        Debugging = 1
    }
}
