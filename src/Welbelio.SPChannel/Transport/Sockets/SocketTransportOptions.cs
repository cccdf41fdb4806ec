/*
 * Flag sets for socket servers and clients, plus a separate security-mode enum. The encryption
 * flags use 1024, 2048 and 4096, apart from the low option bits, so they can be combined with
 * options in one value.
 */
using System;
using System.ComponentModel;

namespace Welbelio.SPChannel.Transport.Sockets
{
    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ServerFlags : uint
    {
        None = 0,
        ExchangePubliKeyFingerprintOnly = 1,

        Encryption_None = 1024,
        Encryption_SSL = 2048,
        Encryption_RSA_AES = 4096,
    }

    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ClientFlags : uint
    {
        None = 0,

        Encryption_None = 1024,
        Encryption_SSL = 2048,
        Encryption_RSA_AES = 4096,
    }

    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum SecurityModes
    {
        Unknown = 0,
        None = 1,
        SSL = 2,
        RSA_AES = 4,

        /// <summary>
        /// All equals SSL | RSA_AES, value 6, so it does not include None (1).
        /// </summary>
        All = SSL | RSA_AES
    }
}
