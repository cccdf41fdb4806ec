using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welbelio;


namespace Welbelio.Glow.API.Internal.Helpers
{
	
	/// <summary>
	/// Provides helper utilities for validating, normalizing, and parsing identifier tags within service configurations.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class ServiceTagHelpers
	{
		/// <summary>
		/// Normalizes a service tag label by converting to lowercase, trimming, and safely escaping reserved separator characters.
		/// </summary>
		/// <param name="tagValue">The raw tag string identifier.</param>
		/// <returns>A sanitized tag string, or <c>null</c> if input is empty after trimming.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string FixTagValue( string tagValue ) => tagValue?.ToLowerInvariant()?.TrimOrNull()
			?.Replace( ",", "_comma_" )?.Replace( ":", "_colon_" );

		/// <summary>
		/// Derives a standardized tag identifier string from an attribute tag class type definition.
		/// </summary>
		/// <param name="type">The CLR type representing the tag class name (e.g., typeof(MyTag)).</param>
		/// <returns>The stripped, lowercased tag name string core.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetTagName( Type type ) => type.Name?.RemoveLast( "Tag", ignoreCase: false )?.RemoveLast( "TagAttribute", ignoreCase: false )?.ToLowerInvariant();

		/// <summary>
		/// Populates and assigns unique, collision-free numeric codes to a dictionary of service tags.
		/// </summary>
		/// <param name="tagCodes">A dictionary mapping tag string names to unsigned integer storage keys.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void FillTagKeyCodes( Dictionary<string, uint> tagCodes )
		{
			// Codes are assigned in dictionary enumeration order; a later tag that collides moves
			// on, so adding or reordering tags can change earlier-assigned codes of other tags.
			HashSet<uint> hashset = [];
			foreach( (string tagName, uint _) in tagCodes )
			{
				uint tryPostfix = 0;
				uint val;
				while( true )
				{
					// Appending a counter to the lowercased name rehashes until an unused code
					// below 9999 is found; more than 9999 tags would loop forever.
					val = ( tagName.ToLowerInvariant() + tryPostfix ).ComputeSimpleUHash( 0 ) % 9999;
					if( !hashset.Contains( val ) )
						break;

					tryPostfix += 1;
				}

				// Writing to an existing key while enumerating is allowed for Dictionary in .NET
				// Core and later, because it does not change the key set.
				hashset.Add( val );
				tagCodes[tagName] = val;
			}
		}
	}
}
