/*
 * Defines the message pair for enabling or disabling one service chosen by its ServiceName, with
 * the reply carrying IsSuccess, IsPermissionDenied and an optional Message.
 */
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.EnableDisable;

[global::MessagePack.MessagePackObjectAttribute (keyAsPropertyName:false)]
[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    [global::MessagePack.KeyAttribute ("ServiceName")]
    public string ServiceName { get; set; }

    /// <summary>
    /// A single bool covers both directions, so a request built without setting it sends false.
    /// </summary>
    [global::MessagePack.KeyAttribute ("Enable")]
    public bool Enable { get; set; }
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
