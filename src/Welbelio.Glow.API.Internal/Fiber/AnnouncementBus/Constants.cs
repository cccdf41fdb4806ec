/*
 * Builds the announcement bus exchange name from the shared base name.
 */
using System;
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Fiber.AnnouncementBus;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
	{
	/// <summary>
	/// Only the suffix is lowercased; BaseName keeps its case. For example, a base of "Glow" gives
	/// "Glow.announcementbus".
	/// </summary>
	public static readonly string ExchangeName = Welbelio.Glow.API.Internal.Fiber.Common.Constants.BaseName + $".{nameof(AnnouncementBus)}".ToLowerInvariant();
	}
