/*
 * Holds the CatchOther keyword in two spellings, its original case and all lowercase.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Keywords
	{
	public const string CatchOther			= "CatchOther";
	public const string CatchOtherLower		= "catchother";
	}
