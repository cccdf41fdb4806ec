/*
 * Transport that always reports disconnected and whose disconnect completes immediately without
 * doing anything.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public class NoopTransport : ITransport
{
    public bool IsConnected => false;
    public Task DisconnectAsync() => Task.CompletedTask;
}
