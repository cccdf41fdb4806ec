/*
 * Transport choices: Sockets is 0, NamedPipes is 1.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope.Client;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum Transports : int
{
	Sockets,
	NamedPipes,
}
