/*
 * Defines the request and response for toggling an inspect state. The request pairs the
 * IsInInspect flag with a UrlFilter string, and the response reports success, permission denial
 * and an optional message.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.SetInspectMode;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public class Request : SafeType 
{
    [global::MessagePack.KeyAttribute ("IsInInspect")]
    public bool IsInInspect { get; set; }

    /// <summary>
    /// Sent in the same map as IsInInspect; it has no initializer, so a request built without
    /// setting it holds null.
    /// </summary>
    [global::MessagePack.KeyAttribute ("UrlFilter")]
    public string UrlFilter { get; set; }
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
