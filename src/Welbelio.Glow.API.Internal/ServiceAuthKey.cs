/*
 * Carries a service's credentials as a MessagePack object with integer keys: quantum space id and
 * name, service name, nonce, signature bytes, a public key and an entity id prefix. It converts to
 * raw bytes without LZ4 or to Base64 text.
 */
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public class ServiceAuthKey
    {
    public const string AuthKeyId = "ServiceAuthKey";

    /*
     * Do not change the order of the Keys  0-6. Client may be on a newer/different version of API.Internal than NOC, Compatibility Fail
     */
    [Key(0)]
    public long QuantumSpaceId { get; set; }

    [Key(1)]
    public string QuantumSpaceName { get; set; }

    [Key(2)]
    public string ServiceName { get; set; }

    [Key(3)]
    public string Nonce { get; set; }

    [Key(4)]
    public byte[] Signature { get; set; }

    [Key(5)]
    public string KaleidoscopePublicKey { get; set; }

    [Key(6)]
    public string EntityIdPrefix { get; set; }

    /// <summary>
    /// SerializeToString output feeds DeserializeFromString; null input gives null, and text that
    /// is not valid Base64 makes Convert throw FormatException.
    /// </summary>
    public string SerializeToString() => System.Convert.ToBase64String(Serialize());

    public byte[] Serialize() => Extensions.ToMsgPack(this, lz4: false);

    public static ServiceAuthKey DeserializeFromString(string data) =>
        data is null ? null : Deserialize(System.Convert.FromBase64String(data));

    public static ServiceAuthKey Deserialize(byte[] data) =>
        data is null ? null : Extensions.FromMsgPack<ServiceAuthKey>(data, lz4: false);
}
