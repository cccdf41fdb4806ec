/*
 * Holds fixed values shared across the product: the product name, the default RPC timeout, names
 * and ids for the system QSpace and system service, numeric product ids, default network ports,
 * and helpers that build auth-key marker lines. The class and its marker helpers carry
 * EditorBrowsable(Never), which hides them from editor completion but still leaves them callable.
 * EntityAuthKeyComments is built once, when the type initialises, by calling the two marker
 * helpers for each listed entity name.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
	public const string ProductName = "Welbelio Glow";

	/// <summary>
	/// A readonly static rather than a const, because a TimespanEx value is not a compile-time
	/// constant; it is set to 60 seconds.
	/// </summary>
	public static readonly TimespanEx DefaultRPCTimeout = TimespanEx.FromSeconds(60);

	public const string SystemQSpace = "glow.system";
	/// <summary>
	/// The system QSpace is identified by the name above together with id 0, so 0 is taken and
	/// cannot serve as an id for an ordinary space.
	/// </summary>
	public const long SystemQSpaceId = 0L;
	public const string QSpaceSystemDir = ".sys";

	public const string DockerHostBridge = "welbelio.glow.dockerbridge.localhost";

	/// <summary>
	/// Service account reserved for Glow system processes and system apps.
	/// Name must be exactly "** SYSTEM **" (including spaces).
	/// </summary>
	public const string SystemServiceName = "** SYSTEM **";

	/// <summary>
	/// App name prefix reserved for Glow system apps.
	/// </summary>
	public const string SystemAppPrefix = "$sys$-";

	// ── Known Glow product IDs ──
	public const int ProductID_Firefly             = 10;
	public const int ProductID_Firefly_srvHost     = 11;
	public const int ProductID_Firefly_Configurator = 12;

	public const int ProductID_Prism               = 20;
	public const int ProductID_Prism_Configurator   = 21;

	public const int ProductID_Kaleidoscope        = 30;
	public const int ProductID_Kaleidoscope_Configurator = 31;

	public const int ProductID_Lighthouse          = 40;
	public const int ProductID_Lighthouse_CLI      = 41;
	public const int ProductID_Lighthouse_Configurator = 42;

	public const int ProductID_Blaze               = 50;
	public const int ProductID_Reactor             = 60;
	public const int ProductID_Reactor_Debugger    = 61;

	public const int ProductID_Hologram_Compiler   = 70;
	public const int ProductID_Hologram_Viewer     = 71;
	public const int ProductID_Deployer            = 80;
	public const int ProductID_Project_Editor      = 90;

	public const int ProductID_Debugger_Firefly_srvHost = 100;

	// ── Known default network ports ────────────────────────────────────
	public const int ProductPort_Prism_WebServer_Http  = 16000;
	public const int ProductPort_Prism_WebServer_Https = 16001;

	public const int ProductPort_Lighthouse           = 15000;
	public const int ProductPort_Lighthouse_WebServer_Http  = 15001;
	public const int ProductPort_Lighthouse_WebServer_Https = 15002;

	public const int ProductPort_Kaleidoscope         = 15010;
	public const int ProductPort_Kaleidoscope_Cluster = 15011;

	/// <summary>
	/// Lower and upper bounds of the default peer-to-peer port range, 14000 to 14999.
	/// </summary>
	public const int ProductPort_Kaleidoscope_P2P_From = 14000;
	public const int ProductPort_Kaleidoscope_P2P_To   = 14999;



	/// <summary>
	/// Authkey environment file begin marker.
	/// </summary>
	/// <param name="EntityType">Entity name</param>
	/// <returns>Environment file comment (marker)</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static string EntityAuthKeyBegin(string EntityType)
	{
		// For example, "Prism" gives "--- Begin Prism AuthKey ---"; a null EntityType is
		// concatenated as an empty string, which leaves two spaces between Begin and AuthKey.
		return "--- Begin " + EntityType + " AuthKey ---";
	}


	/// <summary>
	/// Authkey environment file end marker.
	/// </summary>
	/// <param name="EntityType">Entity name</param>
	/// <returns>Environment file comment (marker)</returns>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static string EntityAuthKeyEnd(string EntityType)
	{
		// Must keep the same spacing and dashes as the begin marker, because EntityAuthKeyComments
		// stores the two as a matching pair.
		return "--- End " + EntityType + " AuthKey ---";
	}

	/// <summary>
	/// One (begin, end) pair for each of four entities; nameof yields just the identifier, so the
	/// first tuple is built from "Firefly".
	/// </summary>
	public static readonly (string, string)[] EntityAuthKeyComments = new[] {
		(EntityAuthKeyBegin(nameof(Firefly)), EntityAuthKeyEnd(nameof(Firefly))),
		(EntityAuthKeyBegin(nameof(Prism)), EntityAuthKeyEnd(nameof(Prism))),
		(EntityAuthKeyBegin(nameof(Lighthouse)), EntityAuthKeyEnd(nameof(Lighthouse))),
		(EntityAuthKeyBegin(nameof(Kaleidoscope)), EntityAuthKeyEnd(nameof(Kaleidoscope))),
	};
}
