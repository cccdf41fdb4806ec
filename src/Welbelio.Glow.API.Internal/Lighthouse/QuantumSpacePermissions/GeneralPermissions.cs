/*
 * General permissions define no single bits, only None and FULL (long.MaxValue).
 */
using MessagePack;
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum GeneralPermissions : long
	{
	None		= 0,
	FULL		= long.MaxValue,
	}
