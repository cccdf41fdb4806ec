/*
 * Derives a repeatable 32-character alphanumeric password from an entity type, a seed and optional
 * extra text, using a SHA-512 hash with 1024 extra rounds.
 */
using System;
using System.ComponentModel;
using System.Dynamic;
using System.Text;
using Welbelio;


namespace Welbelio.Glow.API.Internal.Helpers
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class HologramHelpers
	{
		#region [=== SPChannel User, Password and metdata generation ===]
		/// <summary>
		/// A null extra adds nothing to the hashed text. The Base64 hash is stripped to letters and
		/// digits before the first 32 characters are taken. Substring throws if fewer than 32
		/// remain.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static string GeneratePassword( string EntityType, string EntitySeed, string extra = null ) 
			=> System.Convert.ToBase64String( Welbelio.Cryptography.Hashing.ComputeSha512_Binary( Encoding.UTF8.GetBytes( $"{EntityType}{EntitySeed}{extra}" ), ExtraTimesToHash: 1024 ) )
				.FilterCharacterSet( Welbelio.Extensions.AlphaNumeric )
				.Substring( 0, 32 );
		#endregion
	}
}
