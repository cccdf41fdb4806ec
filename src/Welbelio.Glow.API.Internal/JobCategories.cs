/*
 * Lists job categories. Several of them have a matching JobSubCategories enum under
 * Lighthouse.Jobs.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum JobCategories
	{
	None			= 0,
	Logs			= 1,
	Archives		= 2,
	Metrics			= 3,
	AppJobs			= 4,
	AppStateMachines = 5,
    };
