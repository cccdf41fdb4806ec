/*
 * Extends the SPChannel discovery contract with a way to set the server public key and salt.
 */
using System.ComponentModel;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Client;
[EditorBrowsable(EditorBrowsableState.Never)]
public interface IDiscoveryService : Welbelio.SPChannel.IDiscoveryService
{
	void SetServerPublicKey(string publicKey, string Salt);
}
