/*
 * Reports an IsDisposed value fixed when constructed; only its own code can set it.
 */
using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class __hasIHasIsDisposedImpl : IHasIsDisposed
{
	public bool IsDisposed { get; private set; }

	public __hasIHasIsDisposedImpl(bool value)
	{
		IsDisposed = value;
	}
}
