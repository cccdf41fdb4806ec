/*
 * Holds reverse proxy route and cluster configurations, each keyed by name; either map may be
 * null.
 */
using Yarp.ReverseProxy.Configuration;
using static Welbelio.Glow.SDK.HologramDescriptors.Prism.ServiceDescriptor;

namespace Welbelio.Glow.Prism;

public sealed class ReverseProxyDescriptor
{
    public Dictionary<string,RouteConfig>? Routes { get; set; }
    public Dictionary<string,ClusterConfig>? Clusters { get; set; }
}
