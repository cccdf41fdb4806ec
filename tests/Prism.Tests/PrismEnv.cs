using System.Collections.Frozen;
using System.Net;
using Microsoft.AspNetCore.Http;
using Welbelio.Glow.Prism;
using Xunit;

namespace Prism.Tests;

/// <summary>
/// The bits of Registry that Program sets at start-up and that the request rules read:
/// the configs (forwarded-ip headers, default html pages), the system fiber (only its
/// routing-key builder is used by the router; it is never started here), and the
/// domain -> quantum space table the analyzer resolves hosts through.
/// Every test class shares this static state, so they all sit in one collection.
/// </summary>
internal static class PrismEnv
{
    static readonly object locker = new();
    static bool ready;

    public static void Ensure()
    {
        lock (locker)
        {
            if (ready) return;
            Registry.Configs = new Configs();
            Helpers.init_ConfigHtmls();
            Registry.SystemFiberMQ = new Welbelio.Glow.Fiber.Kaleidoscope.Fiber(
                "Glow.System", 0, Registry.FiberProtocol, Registry.EntityId, Registry.EntityType,
                "host=127.0.0.1;port=1", null, null, null, null);
            ready = true;
        }
    }

    /// <summary>A quantum space reachable under the given host name.</summary>
    public static QuantumSpaceInfo NewQuantumSpace(long id, string host)
    {
        Ensure();
        var qs = new QuantumSpaceInfo(id) { Name = "test" + id };
        lock (locker)
        {
            var d = Registry.QuantumSpaceDomainInfo.ToDictionary(k => k.Key, k => k.Value, StringComparer.OrdinalIgnoreCase);
            d[host] = (qs, null!);
            Registry.QuantumSpaceDomainInfo = d.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);
        }
        return qs;
    }

    public static DefaultHttpContext NewContext(string host, string path, string ip, string method = "GET", string? query = null)
    {
        var ctx = new DefaultHttpContext();
        ctx.Request.Method = method;
        ctx.Request.Scheme = "http";
        ctx.Request.Host = new HostString(host);
        ctx.Request.Path = path;
        if (query != null) ctx.Request.QueryString = new QueryString(query);
        ctx.Request.Protocol = "HTTP/1.1";
        ctx.Connection.RemoteIpAddress = IPAddress.Parse(ip);
        ctx.Response.Body = new MemoryStream();
        return ctx;
    }
}

[CollectionDefinition("Prism", DisableParallelization = true)]
public sealed class PrismCollection { }
