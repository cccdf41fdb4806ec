using System.ComponentModel;

namespace Welbelio.Common.Types.Collections.WeakCollections;

/// <summary>
/// A collection holding weak references that WeakCollectionGarbageCollector sweeps now and then.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public interface IWeakCleanupCollector
{
	/// <summary>Drops the entries whose targets were collected.</summary>
	void Cleanup();
}
