/*
 * MessagePack shapes for logging in. A request carries credentials, key fingerprints, device
 * details and notification tokens. The response returns a success flag, a message and a challenge
 * key fingerprint. A separate message carries only a signature as a byte array. Every class uses
 * string keys, so each field travels under its own name and the order of the properties does not
 * affect the wire format.
 */
using Welbelio.Glow.API.Internal;
using System;
using System.Collections.Generic;
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Login;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
	/// <summary>
	/// Nullable, so an absent cloud user is sent as MessagePack nil and comes back as null rather
	/// than as a default Guid.
	/// </summary>
	[Key("CloudUserId")]
	public Guid? CloudUserId { get; set; }
	[Key("Username")]
	public string Username { get; set; } = null!;
	/// <summary>
	/// Carried as a string, like every other text field here; the `= null!` initializer only
	/// silences nullable warnings, so the property stays null until it is set or deserialized.
	/// </summary>
	[Key("PasswordHash")]
	public string PasswordHash { get; set; } = null!;
	[Key("LogInUsingCloudServices")]
	public bool LogInUsingCloudServices { get; set; }
	/// <summary>
	/// Also null until assigned; a request built without setting it serializes the list as nil, not
	/// as an empty list.
	/// </summary>
	[Key("AuthKeyFingerprints")]
	public List<string> AuthKeyFingerprints { get; set; } = null!;
	[Key("DeviceId")]
	public Guid DeviceId { get; set; }
	[Key("DeviceName")]
	public string DeviceName { get; set; } = null!;
	/// <summary>
	/// DeviceTypes is an enum, which MessagePack writes as its underlying integer by default, so
	/// renumbering that enum changes what the receiver reads.
	/// </summary>
	[Key("DeviceType")]
	public DeviceTypes DeviceType { get; set; }
	[Key("DevicePlatform")]
	public string DevicePlatform { get; set; } = null!;
	[Key("DeviceDescription")]
	public string DeviceDescription { get; set; } = null!;
	[Key("FirebaseRegistrationToken")]
	public string FirebaseRegistrationToken { get; set; } = null!;
	[Key("NotificationChannelToken")]
	public string NotificationChannelToken { get; set; } = null!;
	[Key("IsCloudSynced")]
	public bool IsCloudSynced { get; set; }
	[Key("CloudUserName")]
	public string CloudUserName { get; set; } = null!;
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[Key("IsSuccess")]
	public bool IsSuccess { get; set; }
	[Key("Message")]
	public string Message { get; set; } = null!;
	[Key("ChallengeKeyFingerprint")]
	public string ChallengeKeyFingerprint { get; set; } = null!;
}

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ChallengeAnswerRequest : SafeType
{
	/// <summary>
	/// Written as MessagePack binary data; a null array goes out as nil.
	/// </summary>
	[Key("Signature")]
	public byte[] Signature { get; set; } = null!;
}
