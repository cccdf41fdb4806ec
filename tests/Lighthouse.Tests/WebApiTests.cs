using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Net.WebSockets;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;
using System.Net.Http.Headers;
using System.Text;
using Welbelio.Glow.Base.Logging;
using Welbelio.Glow.Lighthouse;
using PhotonId = Welbelio.Glow.SDK.PhotonId;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using Create = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create;
using qSpaceList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List;
using ListRoles = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles;

namespace Lighthouse.Tests;

/// <summary>
/// The web API on the web UI's HTTP port (WebUI/Startup, Middleware/ApiAuth, Controllers/api):
/// /api/... needs a user, given as HTTP Basic credentials (user name and the same password hash
/// the channel login sends) of a user whose "Lighthouse WebAPI Access" is on.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class WebApiTests(LighthouseFixture fx)
{
    const string Password = "Api-Passw0rd!";

    [Fact]
    public async Task Ping_WebApiUser_GetsPong()
    {
        var username = await CreateUserAsync(allowWebApi: true);
        using var http = NewClient(username, Password);
        var rsp = await http.GetAsync("api/Ping?nonce=17");
        Assert.Equal(HttpStatusCode.OK, rsp.StatusCode);
        Assert.Equal("pong - 17", await rsp.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Api_WithoutOrWithRefusedCredentials_Is401()
    {
        // no credentials: a Basic challenge
        using (var http = NewClient())
        {
            var rsp = await http.GetAsync("api/Ping");
            Assert.Equal(HttpStatusCode.Unauthorized, rsp.StatusCode);
            Assert.Equal("Basic", Assert.Single(rsp.Headers.WwwAuthenticate).Scheme);
        }

        // a wrong password
        var username = await CreateUserAsync(allowWebApi: true);
        using (var http = NewClient(username, "not-the-password"))
        {
            var rsp = await http.GetAsync("api/Ping");
            Assert.Equal(HttpStatusCode.Unauthorized, rsp.StatusCode);
            Assert.Equal("Invalid username or password.", await rsp.Content.ReadAsStringAsync());
        }

        // a user without web API access (the initial admin has none), and root
        using (var http = NewClient(LighthouseFixture.AdminUsername, LighthouseFixture.AdminPassword))
        {
            var rsp = await http.GetAsync("api/Ping");
            Assert.Equal(HttpStatusCode.Unauthorized, rsp.StatusCode);
            Assert.Equal("User does not have Web API access enabled.", await rsp.Content.ReadAsStringAsync());
        }
        using (var http = NewClient("root", "root"))
            Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync("api/Ping")).StatusCode);
    }

    [Fact]
    public async Task Swagger_IsServedWithoutCredentials_AndListsTheApi()
    {
        using var http = NewClient();
        var rsp = await http.GetAsync("api/swagger/v1/swagger.json");
        Assert.Equal(HttpStatusCode.OK, rsp.StatusCode);
        var json = await rsp.Content.ReadAsStringAsync();
        Assert.Contains("/api/Ping", json);
        Assert.Contains("/api/qs:{qspaceId}/Health", json);
    }

    [Fact]
    public async Task Health_OfAQuantumSpace_IsAnsweredForTheUser_AndUnknownSpaceIs404()
    {
        var username = await CreateUserAsync(allowWebApi: true);
        using var http = NewClient(username, Password);
        var qs = BusTests.DefaultSpace();

        var rsp = await http.PostAsync($"api/qs:{qs.Id}/Health", new StringContent("{}", Encoding.UTF8, "application/json"));
        var body = await rsp.Content.ReadAsStringAsync();
        Assert.True(rsp.StatusCode == HttpStatusCode.OK, body);
        Assert.Contains("\"isSuccess\":true", body);

        var missing = await http.PostAsync("api/qs:987654/Health", new StringContent("{}", Encoding.UTF8, "application/json"));
        Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
    }

    [Fact]
    public async Task Logs_OfAnAppRay_AreListedAndRead()
    {
        var qs = BusTests.DefaultSpace();
        var photon = PhotonId.Generate();
        var rayId = photon.RayId.ToString();
        var text = "web api log " + Guid.NewGuid().ToString("N");
        await using var fiber = await new BusTests(fx).StartAppFiberAsync(qs.Id, "websvc");
        await using (var logging = new EntityLoggingService(fiber, false))
            logging.SubmitLog(Microsoft.Extensions.Logging.LogLevel.Error, qs.Id, "websvc", photon, "Tests", text);

        var username = await CreateUserAsync(allowWebApi: true);
        using var http = NewClient(username, Password);

        // the ray's entries, once the log writer has stored them
        string body = "";
        for (var until = DateTime.UtcNow.AddSeconds(20); DateTime.UtcNow < until; await Task.Delay(250))
        {
            var rsp = await http.GetAsync($"api/qs:{qs.Id}/Logs/ray:{rayId}");
            Assert.Equal(HttpStatusCode.OK, rsp.StatusCode);
            body = await rsp.Content.ReadAsStringAsync();
            if (body.Contains(text)) break;
        }
        Assert.True(body.Contains(text), body);

        // the ray list, with only the filters that are given (the others stay unset)
        var list = await http.PostAsync($"api/qs:{qs.Id}/Logs/rays",
            new StringContent("{\"filter_RayId\":\"" + rayId + "\",\"pagination_ResultsPerPage\":10}", Encoding.UTF8, "application/json"));
        var listBody = await list.Content.ReadAsStringAsync();
        Assert.True(list.StatusCode == HttpStatusCode.OK, listBody);
        Assert.Contains("\"rayId\":\"" + rayId + "\"", listBody);
    }

    [Fact]
    public async Task WebSocket_WithTheWebUIsToken_CarriesTheMainChannel_WithoutIsRefused()
    {
        var username = await CreateUserAsync(allowWebApi: false);
        long userId;
        await using (var db = Registry.DB_Master.GetDB())
            userId = db.Users.Single(u => u.Username == username).Id;

        // no token: the upgrade is refused
        using (var anonymous = new ClientWebSocket())
            await Assert.ThrowsAnyAsync<WebSocketException>(() => anonymous.ConnectAsync(WebSocketUri(null), CancellationToken.None));

        // the web UI's token (JWT with the user's "uid", signed with Startup's key), in the query string as a browser sends it
        var token = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(
            Welbelio.Glow.Lighthouse.WebUI.Startup.Jwt_Issuer, Welbelio.Glow.Lighthouse.WebUI.Startup.Jwt_Audience,
            [new Claim("uid", userId.ToString())], expires: DateTime.UtcNow.AddMinutes(5),
            signingCredentials: new SigningCredentials(new SymmetricSecurityKey(Welbelio.Glow.Lighthouse.WebUI.Startup.Jwt_SecretKey), SecurityAlgorithms.HmacSha256)));
        using var ws = new ClientWebSocket();
        await ws.ConnectAsync(WebSocketUri(token), CancellationToken.None).WaitAsync(TimeSpan.FromSeconds(30));

        var protocol = new Welbelio.SPChannel.Protocol(Welbelio.Glow.API.Internal.Lighthouse.Protocol.Name, Welbelio.Glow.API.Internal.Lighthouse.Protocol.Version, Welbelio.Glow.API.Internal.Lighthouse.Protocol.Types);
        await using var client = new Welbelio.SPChannel.Transport.WebSockets.Client("127.0.0.1", fx.WebUIHttpPort.ToString(), protocol);
        await client.Connect(ws).WaitAsync(TimeSpan.FromSeconds(30));
        // the client side opens as soon as the negotiation is done; the server side opens after its
        // login bookkeeping (SPChannelServer.StartOnWebSocketAsync), and requests sent before then go unanswered
        for (var until = DateTime.UtcNow.AddSeconds(10); !Registry.SPChannelServer.Connections.ContainsKey(userId) && DateTime.UtcNow < until;)
            await Task.Delay(50);
        await Task.Delay(200);
        var spaces = await Send<qSpaceList.Response>(client, new qSpaceList.Request());
        Assert.True(spaces.IsSuccess, spaces.Message);
    }

    Uri WebSocketUri(string? token) => new($"ws://127.0.0.1:{fx.WebUIHttpPort}/WebSocket" + (token == null ? "" : "?access_token=" + token));

    HttpClient NewClient(string? username = null, string? password = null)
    {
        var http = new HttpClient { BaseAddress = new Uri(fx.WebUIBaseUrl), Timeout = TimeSpan.FromSeconds(30) };
        if (username != null)
        {
            var hash = Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(password);
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + hash)));
        }
        return http;
    }

    /// <summary>A new Administrator-role user, made by the admin on the main channel as Blaze's user page does.</summary>
    async Task<string> CreateUserAsync(bool allowWebApi)
    {
        var username = "api" + Guid.NewGuid().ToString("N")[..10];
        await using var admin = await fx.LoginAsAdminAsync();
        var roles = await Send<ListRoles.Response>(admin, new ListRoles.Request());
        var rsp = await Send<Create.Response>(admin, new Create.Request
        {
            UserName = username, Name = username, Email = username + "@localhost",
            RoleId = roles.Roles.Values.Single(r => r.Name == "Administrator").Id,
            AuthenticationMode = Create.Request.AuthenticationModes.Password,
            PasswordHash = Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(Password)!,
            AllowLighthouseWebAPI = allowWebApi,
        });
        Assert.True(rsp.IsSuccess, rsp.Message);
        return username;
    }

    static async Task<T> Send<T>(Connection connection, object request) where T : class
        => await ((CommonRPCChannelBase)connection.MainChannel).SendRequestAsync<T>(request, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
}
