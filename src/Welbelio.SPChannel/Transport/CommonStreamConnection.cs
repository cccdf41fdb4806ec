/*
 * Base for stream-based connections that fixes transport limits and AES-GCM parameters, and passes
 * the 61440-byte maximum packet size to the Connection base. Encryptor and decryptor are built
 * identically, as AesGcm instances with 16-byte tags over the given key.
 */
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;

namespace Welbelio.SPChannel.Transport;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class CommonStreamConnection : Connection
{
    protected const int TransportHeaderSize = 3;
    protected const int _MaxTransportPacketSize = 61440;
    internal const int AesKeySize = 32;
    internal const int AesGCMTagSize = 16;
    internal const int AesGCMNonceSize = 12;
    internal const int HandshakeSignatureLengthSize = 2;
    public const int MaxTransportPacketSizeWithHeaders = 61481;
    internal const int MaxQueuedRequests = 60;
    internal const int TxBatchCount = 60;
    internal const int TxBatchCountYieldStart = 20;
    internal const int TxBatchCountYieldEnd = 40;

    public CommonStreamConnection(bool IsServerSide, Protocol Protocol, IList<ISerializer> Serializers) : base(IsServerSide, Protocol, Serializers, _MaxTransportPacketSize)
    {

    }
    /// <summary>
    /// AesGcm throws unless the key is 16, 24 or 32 bytes long; AesKeySize selects 32.
    /// </summary>
    protected AesGcm GenerateEncryptor(byte[] key) => new AesGcm(key, AesGCMTagSize);
    protected AesGcm GenerateDecryptor(byte[] key) => new AesGcm(key, AesGCMTagSize);
}
