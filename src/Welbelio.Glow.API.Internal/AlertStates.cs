using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

/// <summary>
/// Values are spaced by ten, which leaves room to insert states between them without renumbering.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum AlertStates
	{
	Idle		= 0,
	/// <summary>
	/// When an alert has just been activated, but not yet dispatched (for example, because we're waiting for N
	/// number of repetitions of the alert condition before we dispatch the alert)
	/// </summary>
	Warmup		= 10,
	Active		= 20,
	Cooldown	= 30,
	};
