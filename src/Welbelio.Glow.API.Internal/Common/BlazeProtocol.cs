/*
 * Gathers the Blaze channel's name, version and the message types it carries in one static place.
 */
using System;
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Common.BlazeMessages;
using Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo;
using Welbelio.Glow.API.Internal.Common.BlazeMessages.GetLogsArchive;
using Welbelio.Glow.API.Internal.Common.BlazeMessages.GetServiceDump;
using Welbelio.Glow.SDK.Photons;

namespace Welbelio.Glow.API.Internal.Common;

/// <summary>
/// Central configuration for Blaze channel messages.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class BlazeProtocol
	{
	// Central configuration for Blaze protocol
	public static readonly string Name = "Blaze";

	/// <summary>
	/// The protocol version is 0.
	/// </summary>
	public static readonly int Version = 0;

	/// <summary>
	/// Lists the six message classes of the channel. Full names are needed because GetInfo,
	/// GetLogsArchive and GetServiceDump each declare a class named Request, and all three
	/// namespaces are imported, so a bare Request would be ambiguous. A new message type has to be
	/// added here.
	/// </summary>
	public static readonly Type[] Types = new Type[]
		{
		typeof(Welbelio.Glow.API.Internal.Common.BlazeMessages.GenericResponse),
		typeof(NewLogMsg),

		typeof(Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo.Request),
		typeof(Welbelio.Glow.API.Internal.Common.BlazeMessages.GetInfo.Response),

		typeof(Welbelio.Glow.API.Internal.Common.BlazeMessages.GetLogsArchive.Request),

		typeof(Welbelio.Glow.API.Internal.Common.BlazeMessages.GetServiceDump.Request),
		};
	}
