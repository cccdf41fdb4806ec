/*
 * App job permissions. Bits 0 to 4 act on the job list, and bits 10 to 12 add, edit or delete
 * jobs.
 */
using MessagePack;
using System;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum App_AppJobPermissions : long
	{
	None		= 0,

	List		= 1 << 0,
	View		= 1 << 1,
	Edit		= 1 << 2,
	Delete		= 1 << 3,
	Purge		= 1 << 4, 

	Add_Job		= 1 << 10,
	Edit_Job	= 1 << 11,
	Delete_Job	= 1 << 12,

	// 0000 0000 0000 0000 0001 1100 0001 1111
	ALL			= ((1 << 5) - 1) | ((1 << 10) | (1 << 11) | (1 << 12)),
	FULL		= long.MaxValue,

	}
