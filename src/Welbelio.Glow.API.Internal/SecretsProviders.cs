/*
 * Lists secrets providers. None is 0 and is the default.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum SecretsProviders
	{
	None					= 0,
	AWS						= 1,
	Azure					= 2,
	};
