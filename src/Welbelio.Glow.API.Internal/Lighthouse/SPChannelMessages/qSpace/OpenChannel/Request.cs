/*
 * Defines a request naming its target by a 64-bit Id and a qSpaceName string, both sent under keys
 * identical to their property names.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType 
{
    [global::MessagePack.KeyAttribute ("Id")]
    public long Id { get; set; } 

    [global::MessagePack.KeyAttribute ("qSpaceName")]
    public string qSpaceName { get; set; } 
}
