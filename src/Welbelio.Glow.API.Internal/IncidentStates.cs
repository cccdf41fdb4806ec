/*
 * Lists incident states. The values step by 10, from Active (0) to Resolved (30).
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum IncidentStates
	{
	Active					= 0,
	InReview				= 10,
	Archived				= 20,
	Resolved				= 30,
	};
