/*
 * Names kinds of stored per-user data, with zero kept as the unset Unknown value.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse;

/// <summary>
/// SavedLogfilter is 1 implicitly.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum UserGenericDataTypes
	{
	Unknown = 0,
	/// <summary>
	/// Inserting a member above this one would shift its implicit value.
	/// </summary>
	SavedLogfilter,
	};
