using System;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using Welbelio.Cryptography;
using Welbelio;


namespace Welbelio.Glow.API.Internal.Helpers
{
	/// <summary>
	/// Provides utility methods for generating and managing cryptographic keys, including deriving symmetric keys from public and private key pairs.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class KeyGen
	{
		/// <summary>
		/// Computes a symmetric key from a public/private key keypair.
		/// </summary>
		/// <param name="rsa_pubkey">The public key.</param>
		/// <param name="rsa_privkey">The private key.</param>
		/// <param name="extraTimesToHash">Additional times to hash inputs.</param>
		/// <param name="keySize">Size of the resulting key (bytes).</param>
		/// <returns>Byte array containing the symmetric key.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static byte[] ComputeSymmetricKey( byte[] rsa_pubkey, byte[] rsa_privkey, int extraTimesToHash = 0, int keySize = 32 )
		{
			// Null keys are hashed as empty arrays, so a missing key still yields a deterministic
			// result instead of throwing.
			byte[] a = Hashing.ComputeSha512_Binary( rsa_pubkey ?? new byte[0], ExtraTimesToHash: extraTimesToHash );
			byte[] b = Hashing.ComputeSha512_Binary( rsa_privkey ?? new byte[0], ExtraTimesToHash: extraTimesToHash );
			byte[] c = new byte[keySize];
			// keySize must not exceed 64, the SHA-512 length, or indexing a and b throws.
			for(int i = 0; i < keySize; i++)
			{
				c[i] = (byte)(a[i] ^ b[i]); // XOR first keySize bytes
			}
			// Rehashing the XOR mixes both inputs again before truncating to keySize bytes.
			return Hashing.ComputeSha512_Binary( c ).Take( keySize ).ToArray();
		}
	}
}
