/*
 * Holds entity flags as bits 0 to 2: primary mode, secondary mode, and running migrations for the
 * web UI.
 */
using System;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.API.Internal.Lighthouse;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum EntityFlags
	{
	None					= 0,
	IsPrimaryMode			= 1 << 0,
	IsSecondaryMode			= 1 << 1,
	WebUI_RunMigrations		= 1 << 2,
    };
