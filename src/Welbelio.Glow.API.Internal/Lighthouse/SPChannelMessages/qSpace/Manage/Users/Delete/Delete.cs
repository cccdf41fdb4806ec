/*
 * Defines the message pair for removing a user, identified only by a 64-bit UserId, with the usual
 * IsSuccess, IsPermissionDenied and Message reply.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Delete;


[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType 
{
    /// <summary>
    /// Unlike the add and edit requests, no roles are sent here; an id that is never set is sent as
    /// 0.
    /// </summary>
    [global::MessagePack.KeyAttribute ("UserId")]
    public long UserId { get; set; }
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
