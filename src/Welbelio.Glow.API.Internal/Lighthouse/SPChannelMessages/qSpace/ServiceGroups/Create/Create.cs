/*
 * Defines the message pair for creating a service group from a Name and Description, whose reply
 * adds a 64-bit GroupId to the usual success, permission and message keys.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Create;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType 
{
    [global::MessagePack.KeyAttribute ("Name")]
    public string Name { get; set; }


    [global::MessagePack.KeyAttribute ("Description")]
    public string Description { get; set; }
}


[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    [global::MessagePack.KeyAttribute ("IsSuccess")]
    public bool IsSuccess { get; set; }

    [global::MessagePack.KeyAttribute ("IsPermissionDenied")]
    public bool IsPermissionDenied { get; set; }

    [global::MessagePack.KeyAttribute ("Message")]
    public string? Message { get; set; }


    /// <summary>
    /// Its type matches the long Id taken by the delete, edit and get requests; a reply in which it
    /// was never set carries 0.
    /// </summary>
    [global::MessagePack.KeyAttribute ("GroupId")]
    public long GroupId { get; set; }
}
