/*
 * Carries one AllowDeployments flag, serialized by MessagePack as a map keyed by the string in its
 * Key attribute.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetDeployments;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public class Request : SafeType 
{
    [global::MessagePack.KeyAttribute ("AllowDeployments")]
    public bool AllowDeployments { get; set; }
}
