/*
 * Lists the device kinds with widely spaced values. For example, WebAPI (25_000) sits between
 * Browser and Mobile.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.API.Internal.Lighthouse;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum DeviceTypes
	{
	Unknown			= 0,
	Desktop			= 10_000,
	Browser			= 20_000,
	WebAPI			= 25_000,
	Mobile			= 30_000,
    };
