/*
 * Defines the message pair for adding a user by numeric UserId with a list of numeric role ids,
 * answered by the usual success, permission and message reply.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Users.Add;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType 
{
    [global::MessagePack.KeyAttribute ("UserId")]
    public long UserId { get; set; }


    /// <summary>
    /// Role ids travel as 64-bit integers, like UserId; the list has no initializer, so it is null
    /// unless the sender assigns one, and MessagePack writes null as nil, distinct from an empty
    /// array.
    /// </summary>
    [global::MessagePack.KeyAttribute ("Roles")]
    public global::System.Collections.Generic.List<long> Roles { get; set; }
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
