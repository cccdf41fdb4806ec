/*
 * MessagePack shapes for inspecting a certificate. A request sends the certificate's raw bytes and
 * a password string. The response reports whether the data was password protected and holds a
 * private key, along with its identifying fields, its validity window and a list of domains.
 */
using Welbelio.Glow.API.Internal;
using System;
using System.Collections.Generic;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Others.GetCertificateDetails;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	/// <summary>
	/// Serialized as MessagePack binary data; a null array goes out as nil.
	/// </summary>
	[Key("CertificateData")]
	public byte[] CertificateData { get; set; } = null!;
	[Key("Password")]
	public string Password { get; set; } = null!;
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	[Key("PasswordProtected")]
	public bool PasswordProtected { get; set; }
	[Key("HasPrivateKey")]
	public bool HasPrivateKey { get; set; }
	[Key("Thumbprint")]
	public string Thumbprint { get; set; } = null!;
	[Key("SerialNumber")]
	public string SerialNumber { get; set; } = null!;
	[Key("FriendlyName")]
	public string FriendlyName { get; set; } = null!;
	[Key("Issuer")]
	public string Issuer { get; set; } = null!;
	[Key("SubjectName")]
	public string SubjectName { get; set; } = null!;
	/// <summary>
	/// MessagePack's default DateTime formatter converts values to UTC, so NotBefore and NotAfter
	/// come back with UTC kind whatever kind the sender used.
	/// </summary>
	[Key("NotBefore")]
	public DateTime NotBefore { get; set; }
	[Key("NotAfter")]
	public DateTime NotAfter { get; set; }
	/// <summary>
	/// Null unless assigned, which the receiver sees as a different value from an empty list.
	/// </summary>
	[Key("Domains")]
	public List<string> Domains { get; set; } = null!;
}
