/*
 * Stands in for WebSocket support on the wrapped context: it reports no WebSocket request and no
 * requested protocols, and accepting throws InvalidOperationException.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Net.WebSockets;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.AspAdapter;

internal class NullWebSocketManager : WebSocketManager {

    public static NullWebSocketManager NullInstance = new();

    public override bool IsWebSocketRequest => false;

    public override IList<string> WebSocketRequestedProtocols => new List<string>();

    public override Task<WebSocket> AcceptWebSocketAsync(string subProtocol) => throw new InvalidOperationException();
}
