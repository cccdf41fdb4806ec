using System.Collections.Frozen;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

namespace Welbelio.Glow.Prism.REST
{
    internal sealed partial class RESTRouter
    {
        /// <summary>
        /// Builds the service's CORS policies from its descriptor's schemes; the space's ExtraCORS
        /// origins are allowed by every scheme. "*" allows any origin (or header); an origin with a
        /// '*' inside matches by its prefix and suffix.
        /// </summary>
        public void RebuildCORS( ServiceInfo srv ) {
            var schemes = srv?.ServiceDescriptor?.CORS_Schemes;
            if ( srv is null ) {
                return;
            }
            var built = new Dictionary<string, CORS_Policy>( StringComparer.OrdinalIgnoreCase );
            if ( schemes != null ) {
                foreach ( var (name, desc) in schemes ) {
                    if ( name != null && desc != null ) {
                        built[name] = buildCORSPolicy( desc, qSpaceInfo?.ExtraCORS );
                    }
                }
            }
            var defaultName = srv.ServiceDescriptor?.CORS_DefaultScheme;
            srv.Default_CORS_Scheme = defaultName != null && built.TryGetValue( defaultName, out var def ) ? def : null;
            srv.CORS_Schemes = built.Count > 0 ? built.ToFrozenEx() : null;
        }

        private static CORS_Policy buildCORSPolicy( ServiceDescriptor.CORS_Descriptor desc, IEnumerable<string>? extraOrigins ) {
            var origins = ( desc.Origins ?? [] ).Concat( extraOrigins ?? [] )
                .Select( o => o?.Trim().ToLowerInvariant() )
                .Where( o => !string.IsNullOrEmpty( o ) )
                .Distinct()
                .ToList();
            var exact = origins.Where( o => !o!.Contains( '*' ) ).Select( o => o! ).ToList();
            var wild = origins.Where( o => o != "*" && o!.Contains( '*' ) )
                .Select( o => ( o!.Substring( 0, o.IndexOf( '*' ) ), o.Substring( o.IndexOf( '*' ) + 1 ) ) )
                .ToList();
            return new CORS_Policy() {
                OriginLower = exact.Count == 1 ? exact[0] : null,
                OriginsLower = exact.Count > 1 ? exact.ToFrozenSet() : null,
                WildOriginsLower = wild.Count > 0 ? wild : null,
                HasAllowAnyOrigin = origins.Contains( "*" ),
                Headers = desc.Headers,
                HasAllowAnyHeader = desc.Headers?.Contains( "*" ) ?? false,
                MaxAge = desc.MaxAge,
                Methods = desc.Methods,
                Credentials = desc.Credentials,
                ExposedHeaders = desc.ExposedHeaders,
            };
        }
    }
}
