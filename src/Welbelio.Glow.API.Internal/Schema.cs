/*
 * Abstract, empty base deriving from SafeType; subclasses supply every member.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[SafeType]
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class Schema : SafeType
{
}
