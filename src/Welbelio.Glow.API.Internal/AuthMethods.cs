/*
 * Names the two ways to authenticate: by password (0) or by auth key (1).
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum AuthMethods
	{
	Password					= 0,
	AuthKey						= 1,
	}
