/*
 * Defines a request carrying one IsInMaintenance flag and a response with the same three keys,
 * IsSuccess, IsPermissionDenied and Message, that the other Manage responses use.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetMaintenance;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public class Request : SafeType 
{
    /// <summary>
    /// Being a bool, the flag defaults to false, so a request created without setting it sends
    /// false.
    /// </summary>
    [global::MessagePack.KeyAttribute ("IsInMaintenance")]
    public bool IsInMaintenance { get; set; }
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
