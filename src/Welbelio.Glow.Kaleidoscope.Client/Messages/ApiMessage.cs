/*
 * Common base for this namespace's message classes; it declares no members.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[SafeType]
[EditorBrowsable( EditorBrowsableState.Never )]
public abstract class ApiMessage
{
}
