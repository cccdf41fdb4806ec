/*
 * Feature flag permissions: List is bit 0 and Edit is bit 1.
 */
using MessagePack;
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum App_AppFeatureFlagsPermissions : long
	{
	None		= 0,

	List		= 1 << 0,
	Edit		= 1 << 1,

	// 0000 0000 0000 0000 0000 0000 0000 0011
	ALL			= ((1 << 0) | (1 << 1)),
	FULL		= long.MaxValue,
	}
