/*
 * User privileges as long bits: bits 0 to 9 manage users and bits 10 to 19 manage quantum spaces,
 * with named all-masks and role aliases.
 */
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum UserPrivileges : long
	{
	None = 0,

	User_Mgmt_Create			=	1 << 0,
	User_Mgmt_Delete			=	1 << 1,
	User_Mgmt_Modify			=	1 << 2,
	User_Mgmt_3					=	1 << 3,
	User_Mgmt_4					=	1 << 4,
	User_Mgmt_5					=	1 << 5,
	User_Mgmt_6					=	1 << 6,
	User_Mgmt_7					=	1 << 7,
	User_Mgmt_8					=	1 << 8,
	User_Mgmt_9					=	1 << 9,
	/// <summary>
	/// For example, 0b11_1111_1111 is 1023, which covers bits 0 through 9.
	/// </summary>
	User_Mgmt_ALL				=	0b11_1111_1111,

	qSpace_Mgmt_Create			=	1 << 10,
	qSpace_Mgmt_Delete			=	1 << 11,
	qSpace_Mgmt_Modify			=	1 << 12,
	qSpace_Mgmt_3				=	1 << 13,
	qSpace_Mgmt_4				=	1 << 14,
	qSpace_Mgmt_5				=	1 << 15,
	qSpace_Mgmt_6				=	1 << 16,
	qSpace_Mgmt_7				=	1 << 17,
	qSpace_Mgmt_8				=	1 << 18,
	qSpace_Mgmt_9				=	1 << 19,
	/// <summary>
	/// This is bits 10 to 19, which equals 1047552.
	/// </summary>
	qSpace_Mgmt_ALL				=	0b1111_1111_1100_0000_0000,

	/// <summary>
	/// Users whose role holds it receive incidents pushed for every quantum space: the
	/// administrators (ALL).
	/// </summary>
	ManageAlerts				=	ALL,

	/// <summary>
	/// ALL is 1048575, the union of both groups. ManageAlerts and Administator share this value, so
	/// converting the number to a name may give any of them.
	/// </summary>
	ALL							=	0b1111_1111_1111_1111_1111,

	[EditorBrowsable(EditorBrowsableState.Never)]
	Administator			= ALL,

	/// <summary>
	/// The User role grants only qSpace_Mgmt_Create, which is 1024.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	User					= qSpace_Mgmt_Create,

	[EditorBrowsable(EditorBrowsableState.Never)]
	Guest					= None,
	}
