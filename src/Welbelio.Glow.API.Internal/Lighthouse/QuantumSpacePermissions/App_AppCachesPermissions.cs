/*
 * Cache permissions held as long bits. Bits 0 to 4 cover the cache itself, and bits 10 to 12 cover
 * its entries.
 */
using MessagePack;
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum App_AppCachesPermissions : long
	{
	None		= 0,

	List		= 1 << 0,
	View		= 1 << 1,
	Edit		= 1 << 2,
	Delete		= 1 << 3,
	Clear		= 1 << 4,

	Add_Entry	= 1 << 10,
	Edit_Entry	= 1 << 11,
	Delete_Entry = 1 << 12,

	// 0000 0000 0000 0000 0001 1100 0001 1111
	ALL			= ((1 << 5) - 1) | ((1 << 10) | (1 << 11) | (1 << 12)),
	/// <summary>
	/// FULL sets every non-sign bit, so it grants any permission added later, unlike ALL.
	/// </summary>
	FULL		= long.MaxValue,
	}
