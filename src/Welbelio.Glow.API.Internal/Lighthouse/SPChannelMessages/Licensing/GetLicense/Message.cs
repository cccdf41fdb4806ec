/*
 * Defines the exchange that reads license details: an empty request, and a response with status
 * fields, identifying text, a Guid id, raw numeric flags, type and version, an expiry time and
 * five integer counts.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Licensing.GetLicense;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : SafeType
{
	public Request() { }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Response : SafeType
{
	[Key( "IsSuccess" )]
	public bool IsSuccess { get; set; }

	[Key( "Message" )]
	public string? Message { get; set; }

	[Key( "PartialLicenseKey" )]
	public string? PartialLicenseKey { get; set; }

	[Key( "LicenseName" )]
	public string? LicenseName { get; set; }

	[Key( "LicenseId" )]
	public Guid LicenseId { get; set; }

	[Key( "LicensedToName" )]
	public string? LicensedToName { get; set; }

	[Key( "LicensedToEmail" )]
	public string? LicensedToEmail { get; set; }

	/// <summary>
	/// Flags and Type are plain uints; no enum is applied here, so callers interpret the bits
	/// themselves.
	/// </summary>
	[Key( "Flags" )]
	public uint Flags { get; set; }

	[Key( "Type" )]
	public uint Type { get; set; }

	[Key( "Version" )]
	public int Version { get; set; }

	/// <summary>
	/// A non-nullable DateTime, so a default value is sent when never set.
	/// </summary>
	[Key( "Expires" )]
	public DateTime Expires { get; set; }

	[Key( "Var_Users" )]
	public int Var_Users { get; set; }

	[Key( "Var_QuantumSpaces" )]
	public int Var_QuantumSpaces { get; set; }

	[Key( "Var_EdgeNodes" )]
	public int Var_EdgeNodes { get; set; }

	[Key( "Var_Kaleidoscopes" )]
	public int Var_Kaleidoscopes { get; set; }

	[Key( "Var_PushNotifications" )]
	public int Var_PushNotifications { get; set; }
}
