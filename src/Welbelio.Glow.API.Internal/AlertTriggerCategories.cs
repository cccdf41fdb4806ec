/*
 * Lists the kinds of alert trigger; Periodic, value 0, is the only one.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum AlertTriggerCategories
	{
	Periodic			= 0,
	};
