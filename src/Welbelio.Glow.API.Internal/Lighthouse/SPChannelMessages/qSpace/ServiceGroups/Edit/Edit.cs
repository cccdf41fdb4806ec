/*
 * Defines the message pair for updating a service group chosen by Id. The request sends a new
 * Description and the string lists of assigned entities and services, and the reply has the usual
 * three keys.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.Edit;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [global::MessagePack.KeyAttribute ("Id")]
    public long Id { get; set; }


    /// <summary>
    /// The request has no Name key, so a group's name cannot be changed through this message.
    /// </summary>
    [global::MessagePack.KeyAttribute ("Description")]
    public string Description { get; set; }


    /// <summary>
    /// Entities and services are identified by strings here, while the group itself is identified
    /// by a long Id.
    /// </summary>
    [global::MessagePack.KeyAttribute ("AssignedEntities")]
    public global::System.Collections.Generic.List<string> AssignedEntities { get; set; }


    [global::MessagePack.KeyAttribute ("AssignedServices")]
    public global::System.Collections.Generic.List<string> AssignedServices { get; set; }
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
}
