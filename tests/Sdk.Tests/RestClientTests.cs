using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using Polly;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Client.REST;
using Xunit;
using HttpStatusCode = Welbelio.Glow.SDK.HttpStatusCode;

namespace Sdk.Tests;

public sealed class GreetingRequest
{
    public string Name { get; set; } = "";
}

public sealed class GreetingReply
{
    public string Text { get; set; } = "";
}

/// <summary>A service's API as clients see it: the client calls these methods by their address.</summary>
public abstract class GreetingApi
{
    [Action(Methods.POST)]
    public static GreetingReply Hello(GreetingRequest request) => null!;

    [Action(Methods.GET)]
    public static GreetingReply Find(string name) => null!;

    [Action(Methods.GET)]
    public static ResultOf<GreetingReply, string, int, long, bool> Lookup(string name) => null!;

    [Action(Methods.POST)]
    public static GreetingReply Echo() => null!;

    [Action(Methods.GET)]
    public static double Ratio() => 0;
}

/// <summary>GlowRestClient against a small HTTP endpoint on 127.0.0.1 that answers as a service host.</summary>
public sealed class RestClientTests : IDisposable
{
    private readonly HttpListener listener = new();
    private readonly string baseUri;
    private readonly Task serving;
    private int echoCalls;

    public RestClientTests()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUri = $"http://127.0.0.1:{port}/";
        listener.Prefixes.Add(baseUri);
        listener.Start();
        serving = Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await listener.GetContextAsync(); } catch { return; }
            var req = ctx.Request;
            var rsp = ctx.Response;
            string body, contentType = "application/json; charset=utf-8";
            var path = req.Url!.AbsolutePath;
            if (req.HttpMethod == "POST" && path == "/Sdk.Tests.GreetingApi/Hello")
            {
                using var reader = new StreamReader(req.InputStream, Encoding.UTF8);
                var input = JsonDocument.Parse(await reader.ReadToEndAsync()).RootElement.GetProperty("name").GetString();
                body = JsonSerializer.Serialize(new { text = "Hello, " + input });
            }
            else if (req.HttpMethod == "GET" && path == "/Sdk.Tests.GreetingApi/Lookup")
            {
                // A ResultOf action whose error slot (5 of ResultOf<5 types>) is set: the host sends
                // the exception's status and data and names the slot in X-ResultOf-Id.
                rsp.StatusCode = 404;
                rsp.Headers["X-ResultOf-Id"] = "5";
                body = JsonSerializer.Serialize(new { missing = req.QueryString["name"] });
            }
            else if (req.HttpMethod == "POST" && path == "/Sdk.Tests.GreetingApi/Echo")
            {
                // The first call fails as a busy service does (503); later calls answer with the body.
                using var reader = new StreamReader(req.InputStream, Encoding.UTF8);
                var input = await reader.ReadToEndAsync();
                if (Interlocked.Increment(ref echoCalls) == 1)
                    rsp.StatusCode = 503;
                body = JsonSerializer.Serialize(new { text = input });
            }
            else if (req.HttpMethod == "GET" && path == "/Sdk.Tests.GreetingApi/Ratio")
                body = JsonSerializer.Serialize(2.5);
            else
            {
                rsp.StatusCode = 404;
                contentType = "text/plain; charset=utf-8";
                body = "no greeting for " + req.QueryString["name"];
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            rsp.ContentType = contentType;
            rsp.ContentLength64 = bytes.Length;
            await rsp.OutputStream.WriteAsync(bytes);
            rsp.Close();
        }
    }

    public void Dispose()
    {
        listener.Stop();
        listener.Close();
        serving.Wait(TimeSpan.FromSeconds(5));
    }

    private GlowRestClient NewClient() => GlowRestClient.FromHttpClient(new HttpClient { BaseAddress = new Uri(baseUri) });

    [Fact]
    public async Task Calls_An_Action_With_A_Model()
    {
        var reply = await NewClient().Call(GreetingApi.Hello, new GreetingRequest { Name = "Ann" }).InvokeAsync();
        Assert.Equal("Hello, Ann", reply.Text);
    }

    [Fact]
    public async Task Error_Status_Throws_RestException()
    {
        var ex = await Assert.ThrowsAsync<RestException<GreetingReply>>(
            () => NewClient().Call(GreetingApi.Find, "Bob").InvokeAsync());
        Assert.Equal(HttpStatusCode.NotFound, ex.StatusCode);
        Assert.Equal("no greeting for Bob", ex.Message);
    }

    [Fact]
    public async Task Retried_Call_Sends_The_Whole_Body_Stream_Again()
    {
        var reply = await ((ActionCallBuilderBase<GreetingReply>)NewClient().Call(GreetingApi.Echo))
            .WithBodyStream(new MemoryStream(Encoding.UTF8.GetBytes("Ann")))
            .WithResiliencePolicy(GlowRestClientResiliencePolicy<GreetingReply>.New.RetryAsync(1))
            .InvokeAsync();
        Assert.Equal("Ann", reply.Text);
    }

    [Fact]
    public async Task Error_Status_Of_A_ResultOf_Action_Becomes_Its_PhotonException()
    {
        var result = await NewClient().Call(GreetingApi.Lookup, "Bob").IgnoreRemoteExceptions().InvokeAsync();
        Assert.True(result.IsException());
        var ex = result.GetException();
        Assert.Equal(HttpStatusCode.NotFound, ex.StatusCode);
        Assert.Equal("Bob", ((JsonElement)ex.ExceptionData!).GetProperty("missing").GetString());
        Assert.Throws<PhotonException>(result.ThrowIfException);
    }

    [Fact]
    public async Task Floating_Point_Reply_Reads_The_Same_Under_A_Comma_Culture()
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new("de-DE");
        try { Assert.Equal(2.5, await NewClient().Call(GreetingApi.Ratio).InvokeAsync()); }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
    }
}
