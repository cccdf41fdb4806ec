/*
 * Lists the dump kinds, from Normal (0) to Full (3).
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum CoreDumpTypes
	{
	Normal		= 0,
	WithHeap	= 1,
	Triage		= 2,
	Full		= 3,
	};
