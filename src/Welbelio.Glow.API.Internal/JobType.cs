/*
 * Lists job types. None (0) is the default, followed by Cleanup, Update and Refresh.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum JobType
	{
	None		= 0,
	Cleanup		= 1,
	Update		= 2,
	Refresh		= 3,
	};
