using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;


namespace Welbelio.Glow.API.Internal.Helpers
{
	
	/// <summary>
	/// Provides definitions and retrieval methods for sequential build steps or chain layers associated with specific service configurations.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class ServiceBuildChain
	{
		/// <summary>
		/// Maps each defined build configuration to an array sequence of subsequent build steps it relies upon or bridges into.
		/// </summary>
		private static readonly Dictionary<ServiceBuilds, ServiceBuilds[]> chains = new Dictionary<ServiceBuilds, ServiceBuilds[]>
		{
			{ ServiceBuilds.Release, [ ServiceBuilds.Release ] },
			{ ServiceBuilds.Staging, [ ServiceBuilds.Staging, ServiceBuilds.Release ] },
			{ ServiceBuilds.StagingAlpha, [ ServiceBuilds.StagingAlpha, ServiceBuilds.Staging, ServiceBuilds.Release ] },
			{ ServiceBuilds.StagingBeta, [ ServiceBuilds.StagingBeta, ServiceBuilds.Staging, ServiceBuilds.Release ] },
			{ ServiceBuilds.StagingCandidate, [ ServiceBuilds.StagingCandidate, ServiceBuilds.Staging, ServiceBuilds.Release ] },
			{ ServiceBuilds.Debug, [ ServiceBuilds.Debug, ServiceBuilds.Release ] },
			{ ServiceBuilds.DebugLocal, [ ServiceBuilds.DebugLocal, ServiceBuilds.Debug, ServiceBuilds.Release ] },
			{ ServiceBuilds.DebugRemote, [ ServiceBuilds.DebugRemote, ServiceBuilds.Debug, ServiceBuilds.Release ] },
			{ ServiceBuilds.Testing, [ ServiceBuilds.Testing, ServiceBuilds.Release ] },
			{ ServiceBuilds.TestingIntegration, [ ServiceBuilds.TestingIntegration, ServiceBuilds.Testing, ServiceBuilds.Release ] },
		};

		
		/// <summary>
		/// Maintains a cached dictionary mapping service build enumerations to lowercase string representations of their sequential build chains.
		/// </summary>
		private static readonly Dictionary<ServiceBuilds, string[]> stringChains = new Dictionary<ServiceBuilds, string[]>();
		
		/// <summary>
		/// Statically initializes the build chain cache during the first reference to the class.
		/// </summary>
		static ServiceBuildChain()
		{
			// The static constructor rebuilds the lowercase names from chains, so both
			// dictionaries always hold the same keys.
			stringChains = [];
			foreach (var kvp in chains)
				stringChains.Add( kvp.Key, kvp.Value.Select( v => v.ToString().ToLowerInvariant() ).ToArray() );
		}


		/// <summary>
		/// Retrieves the sequential sequence of build steps linked to a specified origin build (a platform
		/// build such as AnyCpu has no chain: it is its own).
		/// </summary>
		/// <param name="fromBuild">The origin service build enumeration value.</param>
		/// <returns>An enumerable collection of connected <see cref="ServiceBuilds"/> values.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IEnumerable<ServiceBuilds> GetBuildChain( ServiceBuilds fromBuild ) => chains.TryGetValue( fromBuild, out var chain ) ? chain : [ fromBuild ];
		
		/// <summary>
		/// Retrieves the linked sequence of lowercase build step names associated with a specified origin build
		/// (a platform build such as AnyCpu has no chain: it is its own).
		/// </summary>
		/// <param name="fromBuild">The origin service build enumeration value.</param>
		/// <returns>An enumerable collection of lowercase string build names.</returns>		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IEnumerable<string> GetBuildChainStr( ServiceBuilds fromBuild ) => stringChains.TryGetValue( fromBuild, out var chain ) ? chain : [ fromBuild.ToString().ToLowerInvariant() ];
	}
}
