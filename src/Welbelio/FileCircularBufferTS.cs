/*
 * Declares only a disposable abstract base; subclasses supply Dispose.
 */
using System;
using System.ComponentModel;

namespace Welbelio;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class FileCircularBufferTS : IDisposable
{
	public abstract void Dispose();
}
