/*
 * Subcategories of metrics jobs. Purge takes the implicit value 1.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.Jobs.Metrics;


[EditorBrowsable(EditorBrowsableState.Never)]
public enum JobSubCategories
	{
	None		= 0,
	Purge,
	};
