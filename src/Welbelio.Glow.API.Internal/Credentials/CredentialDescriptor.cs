/*
 * Pairs a credential's name with its connection string. Both default to null and are stored under
 * string keys.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Credentials;

[MessagePackObject(keyAsPropertyName: false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class CredentialDescriptor : SafeType
	{
	[Key("Name")]
	public string Name { get; set; } = default;

	[Key("ConnectionString")]
	public string ConnectionString { get; set; } = default;
	}
