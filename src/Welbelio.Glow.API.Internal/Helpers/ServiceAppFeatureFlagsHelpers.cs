using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welbelio.Glow.SDK;
using Welbelio;


namespace Welbelio.Glow.API.Internal.Helpers
{
	/// <summary>
	/// Provides static utility methods for validating, normalizing, and identifying application feature flags associated with glow services.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class ServiceAppFeatureFlagsHelpers
	{
		/// <summary>
		/// Normalizes and sanitizes a raw application feature flag value to ensure it conforms to standard formatting.
		/// </summary>
		/// <param name="Value">The raw input value string.</param>
		/// <returns>
		/// <c>null</c> if the input is null or empty after trimming; otherwise the lowercased, trimmed string with commas replaced by "_comma_" and colons by "_colon_".
		/// </returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string FixAppFeatureFlagValue( string Value ) => Value?.ToLowerInvariant()?.TrimOrNull()
			?.Replace( ",", "_comma_" )?.Replace( ":", "_colon_" );

		/// <summary>
		/// Generates a combined string key identifier for an app feature flag based on its underlying type and scope.
		/// </summary>
		/// <param name="type">The type representing the feature flag or service.</param>
		/// <param name="scope">The deployment scope of the application.</param>
		/// <param name="ServiceName">The name of the parent service module.</param>
		/// <returns>A fully qualified, lowercased key string containing both scope and type details.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetAppFeatureFlagKey( Type type, GlowAppScope scope, string ServiceName ) => GetAppFeatureFlagKey( type.FullName, scope, ServiceName );
		
		/// <summary>
		/// Generates a combined string key identifier for an app feature flag based on its underlying type name and scope.
		/// </summary>
		/// <param name="type_fullname">The full name or identifier class path of the type.</param>
		/// <param name="scope">The deployment scope of the application.</param>
		/// <param name="ServiceName">The name of the parent service module.</param>
		/// <returns>A fully qualified, lowercased key string containing both scope and type details.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string GetAppFeatureFlagKey( string type_fullname, GlowAppScope scope, string ServiceName ) => $"{( scope != GlowAppScope.Service ? "qs" : "srv-" + ( ServiceName?.TrimOrNull()?.ToLowerInvariant() ?? "[null]" ) )}:{type_fullname.ToLowerInvariant()}";


		
		
		/// <summary>
		/// Represents minimal feature flag metadata used for computing an aggregate change hashcode.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed class HashComputeData
		{
			/// <summary>
			/// Key and EditDate feed the hash; CurrentValue is not read by ComputeChangeHashcode.
			/// </summary>
			public string Key {get; set;}
			public string CurrentValue {get; set;}
			public DateTime EditDate {get; set;}
		}


		/// <summary>
		/// Computes a combined hashcode representing the configuration state of multiple feature flag descriptors.
		/// </summary>
		/// <param name="appFeatureFlags">A collection of app feature flag descriptors.</param>
		/// <returns>An integer hash value reflecting the keys and edit dates of all flags.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int ComputeChangeHashcode( IEnumerable<Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor> appFeatureFlags ) => ComputeChangeHashcode( appFeatureFlags?.Select( a => new HashComputeData { Key = a.Key, EditDate = a.CurrentValueEditDate } ) );
		[EditorBrowsable(EditorBrowsableState.Never)]		
		public static int ComputeChangeHashcode( IEnumerable<HashComputeData> appFeatureFlags )
		{
			// Null input yields 0, the same as an empty collection.
			int hash = 0;
			if( appFeatureFlags == null )
				return hash;
			
			// XOR makes the result independent of order, but two identical entries cancel out, and
			// a null Key throws.
			foreach( var a in appFeatureFlags )
				hash ^= a.Key.ComputeSimpleHash() ^ a.EditDate.Ticks.ComputeSimpleHash();

			return hash;
		}
	}
}
