using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

/// <summary>
/// Minimal view of the live connection used to test and close it.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface ITransport
{
    bool IsConnected { get; }
    Task DisconnectAsync();
}
