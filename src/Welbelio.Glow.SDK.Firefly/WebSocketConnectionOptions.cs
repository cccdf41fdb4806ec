/*
 * Options for a WebSocket connection: an optional subprotocol and a keep-alive interval.
 */
namespace Welbelio.Glow.SDK.Firefly;

public class WebSocketConnectionOptions {
    public string?   SubProtocol      { get; set; }
    public TimeSpan  KeepAliveInterval { get; set; }
}
