/*
 * Entity permissions have one bit, OpenTunnel. ALL equals it, and FULL sets every non-sign bit.
 */
using MessagePack;
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum EntityPermissions : long
	{
	None		= 0,

	OpenTunnel	= 1 << 0,
	ALL			= OpenTunnel,
	FULL		= long.MaxValue,
	}
