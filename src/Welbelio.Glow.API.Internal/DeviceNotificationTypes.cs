/*
 * Holds the notification kinds for a device as long flags. All is long.MaxValue, which sets every
 * non-sign bit, Incidents included.
 */
using System;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.API.Internal;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum DeviceNotificationTypes : long
	{
	None		= 0,
	Incidents	= 1 << 0,
	All			= long.MaxValue,
    };
