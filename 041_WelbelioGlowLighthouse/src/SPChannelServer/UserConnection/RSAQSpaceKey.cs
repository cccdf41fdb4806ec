namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection;

/// <summary>
/// A quantum space service auth key: a newly generated RSA key pair (base64, Welbelio RSA key
/// format). qSpaceChannel.7 (ServiceAuthKey.Add) stores it JSON-serialized in
/// ServiceAuthKey.SerializedKey, and ServiceAuthKey.List returns that text to users allowed to view it.
/// </summary>
internal sealed class RSAQSpaceKey
{
    public string PublicKey { get; set; }
    public string PrivateKey { get; set; }

    public RSAQSpaceKey()
    {
        Welbelio.Cryptography.Asymmetric.RSA.GenerateKeyPair(Welbelio.Cryptography.Asymmetric.RSA.KeySizes.RSA_2048, out string publicKey, out string privateKey);
        PublicKey = publicKey;
        PrivateKey = privateKey;
    }
}
