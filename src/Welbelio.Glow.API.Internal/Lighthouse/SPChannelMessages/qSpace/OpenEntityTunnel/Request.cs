namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenEntityTunnel;

/// <summary>
/// Opens a tunnel to one entity, named by type and id.
/// </summary>
[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType 
{
    [global::MessagePack.KeyAttribute ("EntityType")]
    public string EntityType { get; set; } 

    [global::MessagePack.KeyAttribute ("EntityId")]
    public string EntityId { get; set; } 

    [global::MessagePack.KeyAttribute ("TunnelType")]
    public TunnelTypes TunnelType { get; set; }


    /// <summary>
    /// What the tunnel is for: Portal for an entity viewer, BlazeAssist for the admin's entity
    /// manager.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    public enum TunnelTypes
    {
        Unknown = 0,
        Portal = 1,
        BlazeAssist = 2
    }
}
