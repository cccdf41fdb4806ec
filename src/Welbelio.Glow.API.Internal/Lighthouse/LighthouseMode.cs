/*
 * Lighthouse runs as either Primary (0) or Secondary (1).
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum LighthouseMode
	{
	Primary							= 0,
	Secondary						= 1,
	};
