using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Welbelio.Glow.SDK;
using Welbelio.Cryptography;
using Welbelio;


namespace Welbelio.Glow.API.Internal.Helpers
{
	/// <summary>
	/// Provides helper methods for generating and validating names, identifiers, and formatted paths within the internal API.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class NamingHelpers
	{
		/// <summary>
		/// Substitutes standard environment variable placeholders (<c>%HOME%</c>, <c>%APPDATA%</c>, <c>%TEMP%</c>)
		/// in a file path with their corresponding system-specific absolute locations.
		/// </summary>
		/// <param name="path">The input path string possibly containing custom placeholders.</param>
		/// <returns>The processed path with substituted directories, or <c>null</c> if the input was <c>null</c>.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string ApplyFilePathMacros( string path ) => path?.Replace( "%HOME%", EnvironmentEx.UserHomePath, StringComparison.OrdinalIgnoreCase )
																		?.Replace( "%APPDATA%", Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ), StringComparison.OrdinalIgnoreCase )
																		?.Replace( "%TEMP%", Path.GetTempPath(), StringComparison.OrdinalIgnoreCase ) ;

		
		/// <summary>
		/// Validates and normalizes a file system path by resolving placeholders and correcting directory separators.
		/// </summary>
		/// <param name="path">The input path string to normalize.</param>
		/// <param name="AddDirectorySeparator">If <c>true</c>, ensures that the returned directory path ends with a trailing directory separator character.</param>
		/// <returns>The normalized and platform-compliant file path string.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public static string FixFilePath( string path, bool AddDirectorySeparator = false )
		{
			// Macros are expanded before separators are fixed, so the separators inside the
			// substituted folders are normalized too. A null path is passed on as null to
			// FixDirectorySeparator.
			string p = EnvironmentEx.FixDirectorySeparator( ApplyFilePathMacros( path ) );

			// Only the platform separator is checked, which is correct because separators were
			// already fixed above.
			if( AddDirectorySeparator && !p.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
				p += Path.DirectorySeparatorChar;

			return p;
		}




		#region [=== ENTITIES IDs, NAMES ===]
		/// <summary>
		/// Allowed-character sets for validating names, usernames and versions written as "1_2_3"
		/// or "1.2.3".
		/// </summary>
		public static readonly FrozenSet<char> QuantumSpaceNameCharacterSet = new HashSet<char>( [..Welbelio.Extensions.AlphaNumeric, ' ', '-', '.', '_', '(', ')', '[', ']'] ).ToFrozenSet();
		public static readonly FrozenSet<char> UsernameCharacterSet = new HashSet<char>( [..Welbelio.Extensions.AlphaNumeric, '.', '_'] ).ToFrozenSet();
		public static readonly FrozenSet<char> UnderscoredVersionCharacterSet = new HashSet<char>( [..Welbelio.Extensions.Numbers, '_'] ).ToFrozenSet();
		public static readonly FrozenSet<char> DottedVersionCharacterSet = new HashSet<char>( [..Welbelio.Extensions.Numbers, '.'] ).ToFrozenSet();


		/// <summary>
		/// Spaces are removed and the name lowercased so the same type always maps to one routing
		/// key regardless of formatting.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetFireflyRoutingKeyForApiType( Type type ) => type?.AssemblyQualifiedName_Portable()?.Replace( " ", "" )?.Trim()?.ToLowerInvariant();

		
		/// <summary>
		/// Parses the namespace string and returns the version part if found <br />
		/// If a version was found the version argument will contain the in a form os 'x.y.z' where 'x', 'y' and 'z' mandatory version components
		/// Zero version components must be excluded
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool GetVersionFromNamespace( string Namespace, out string version, out string cleanNameSpace )
		{
			// Defaults hold when parsing fails: version "0" and the namespace unchanged.
			version = "0";
			cleanNameSpace = Namespace;
			try
			{
				if( string.IsNullOrEmpty( Namespace ) )
					return false; // no version to find

				string[] words = Namespace.Split( '.', StringSplitOptions.RemoveEmptyEntries );
				// A version segment is 'v' followed only by digits and underscores, e.g. "v1_2" in
				// "A.B.v1_2.C".
				int pos = words.FirstOrDefaultIndex( n => n.Length >= 2 && n[0] == 'v' && n.Substring( 1 ).IsCharacterSet( UnderscoredVersionCharacterSet ) );
				if( pos < 0 )
					return false;

				string verStr = words[pos].Substring( 1 ).TrimOrNull();
				if( verStr == null )
					return false;

				// Everything from the version segment onward is dropped, so "A.B.v1_2.C" becomes
				// "A.B".
				cleanNameSpace = string.Join( ".", words.Take( pos ) );

				// Appending ".0" lets a single component such as "v3" parse, since Version needs
				// at least two parts. "1_2" becomes "1.2.0".
				if( !System.Version.TryParse( verStr.Replace( "_", "." ) + ".0", out Version v ) )
					return false;

				// Trailing zero parts are dropped: 1.0.0 gives "1", 1.2.0 gives "1.2", 1.2.3 stays
				// "1.2.3".
				version = $"{v.Major}.{v.Minor}.{v.Build}";
				if( v.Minor <= 0 && v.Build <= 0 )
					version = $"{v.Major}";
				else if( v.Build <= 0 )
					version = $"{v.Major}.{v.Minor}";

				return true;
			}
			catch
			{
				return false;
			}
		}

		
		

		
		#region [=== Entity ID Generation ===]
		private static readonly FrozenSet<char> CharSet_EntityId = new HashSet<char>( [..Welbelio.Extensions.AlphaNumeric, '-', '_'] ).ToFrozenSet();

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetProperEntityId( string EntityType, string EntitySeed, string id, string idPrefix = null )
		{
			// Hashes are SHA-256 clamped to 16 characters; a null input falls back to the
			// machine-user string.
			Func<string, string> hash = ( str ) => Hashing.ComputeSha256( str ?? Environment.MachineName + "-" + Environment.UserName, 0 ).Clamp( 16, null );

			string machine_user_hash = hash( Environment.MachineName + "-" + Environment.UserName );
			EntitySeed = EntitySeed ?? machine_user_hash;
			string seed_hash = hash( EntitySeed );

			// Only the exact capitalized and all-lowercase placeholder spellings are replaced;
			// other casings remain and then lose their '%' and parentheses to the character
			// filter.
			id = id?.Replace( "%Machine%", Environment.MachineName )
				?.Replace( "%machine%", Environment.MachineName )
				?.Replace( "%User%", Environment.UserName )
				?.Replace( "%user%", Environment.UserName )
				?.Replace( "%Hash(Machine)%", hash( Environment.MachineName ) )
				?.Replace( "%hash(machine)%", hash( Environment.MachineName ) )
				?.Replace( "%Hash(User)%", hash( Environment.UserName ) )
				?.Replace( "%hash(user)%", hash( Environment.UserName ) )
				?.Replace( "%Hash(Machine-User)%", machine_user_hash )
				?.Replace( "%hash(machine-user)%", machine_user_hash )
				?.Replace( "%EntitySeed%", EntitySeed )
				?.Replace( "%entityseed%", EntitySeed )
				?.Replace( "%Hash(EntitySeed)%", seed_hash )
				?.Replace( "%hash(entityseed)%", seed_hash )
				?.FilterCharacterSet( CharSet_EntityId )
				?.Trim();

			// An id that is empty after filtering falls back to the machine-user hash, so the
			// result is never just a prefix.
			if( string.IsNullOrEmpty( id ) )
				id = machine_user_hash;

			// The indexer throws for an EntityType with no abbreviation.
			string postfix = EntityNames.EntityType2Abbreviated[EntityType];
			if( idPrefix != null )
				idPrefix += "-";

			// Only the prefix-plus-id part is clamped to 250 characters; the abbreviation and dash
			// come on top.
			return postfix + "-" + ( idPrefix + id ).Clamp( 250, null );
		}
		#endregion


		#region [=== Entity Seed Generation ===]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetProperEntitySeed( string EntitySeed )
		{
			// Seeds use MD5 placeholders, unlike entity ids which use SHA-256, so the same
			// placeholder expands differently in the two methods.
			Func<string, string> hash = ( str ) => Hashing.Compute_MD5( str ?? Environment.MachineName + "-" + Environment.UserName );

			// Blank seeds return null so callers can substitute their own default.
			EntitySeed = EntitySeed?.TrimOrNull();
			if( string.IsNullOrEmpty( EntitySeed ) )
				return null;

			string machine_user_hash = hash( Environment.MachineName + "-" + Environment.UserName );

			// ALTER THE ENTITY SEED AND COMPUTE A NEW ONE

			EntitySeed = EntitySeed?.Replace( "%Machine%", Environment.MachineName )
				?.Replace( "%machine%", Environment.MachineName )
				?.Replace( "%User%", Environment.UserName )
				?.Replace( "%user%", Environment.UserName )
				?.Replace( "%Hash(Machine)%", hash( Environment.MachineName ) )
				?.Replace( "%hash(machine)%", hash( Environment.MachineName ) )
				?.Replace( "%Hash(User)%", hash( Environment.UserName ) )
				?.Replace( "%hash(user)%", hash( Environment.UserName ) )
				?.Replace( "%Hash(Machine-User)%", machine_user_hash )
				?.Replace( "%hash(machine-user)%", machine_user_hash )
				?.FilterCharacterSet( CharSet_EntityId )
				?.TrimOrNull();

			return EntitySeed;
		}
		#endregion
		#endregion
	}
}
