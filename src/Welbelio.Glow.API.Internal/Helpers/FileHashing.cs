using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Welbelio;


namespace Welbelio.Glow.API.Internal.Helpers
{
	/// <summary>
	/// Provides helpers functions for computing and encoding cryptographic hashes.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class FileHashing
	{
		/// <summary>
		/// Computes the SHA-512 hash of the given byte array and returns a string representation.
		/// </summary>
		/// <param name="buffer">The input data as a byte array.</param>
		/// <returns>A custom encoded SHA-512 hash string of the input buffer.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ComputeFileHash( byte[] buffer ) => EncodeHash( Welbelio.Cryptography.Hashing.ComputeSha512_Binary( buffer ) );
		/// <summary>
		/// Encodes a SHA-512 hash string into a compact, filtered, and truncated string format.
		/// </summary>
		/// <param name="Sha512Hash">The SHA-512 hash string in hexadecimal format.</param>
		/// <returns>An encoded string derived from the given hash.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static string EncodeHash( string Sha512Hash ) => EncodeHash( ( Sha512Hash != null ) ? Sha512Hash.HexToBytes() : null );
		/// <summary>
		/// Encodes a raw SHA-512 hash byte array into a compact, filtered, and truncated string format.
		/// </summary>
		/// <param name="Sha512Hash">The SHA-512 hash as a byte array.</param>
		/// <returns>An encoded string derived from the given hash.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string EncodeHash( byte[] Sha512Hash )
		{
			// A missing or empty hash yields null rather than an empty string, so callers can tell
			// "no hash" apart from a value.
			if(Sha512Hash == null || Sha512Hash.Length == 0)
			{
				return null;
			}

			// A 64-byte SHA-512 gives 88 Base64 characters; dropping non-alphanumerics ('+', '/',
			// '=') leaves fewer, so the 240 cap never trims a SHA-512 result and only matters for
			// longer inputs.
			string s = Convert.ToBase64String( Sha512Hash );
			s = s.FilterCharacterSet( Welbelio.Extensions.AlphaNumeric );
			if(s.Length > 240)
			{
				s = s.Substring( 0, 240 );
			}
			return s;
		}
		/// <summary>
		/// Asynchronously computes the SHA-512 hash of a file and returns an encoded representation.
		/// </summary>
		/// <param name="filename">The full filename and path of the file to hash.</param>
		/// <returns>
		/// <c>null</c> if the file does not exist or an error occurs; otherwise the encoded cryptographic hash string.
		/// </returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static async Task<string> ComputeFileHashAsync( string filename )
		{
			try
			{
				// Missing or blank paths return null up front instead of letting FileStream throw.
				if( string.IsNullOrWhiteSpace( filename ) || !File.Exists( filename ) )
					return null;

				// FileShare.Read lets other readers keep the file open while it is hashed, but a
				// writer holding it causes an exception, which the catch turns into null.
				using( SHA512 hasher = SHA512.Create() )
				await using( FileStream fs = new FileStream( filename, FileMode.Open, FileAccess.Read, FileShare.Read ) )
				{
					byte[] d = await hasher.ComputeHashAsync( fs );
					return EncodeHash( d );
				}
			}
			catch
			{
				// Every failure, including I/O and access errors, collapses to null, so callers
				// cannot distinguish an unreadable file from a missing one.
				return null;
			}
		}
	}
}
