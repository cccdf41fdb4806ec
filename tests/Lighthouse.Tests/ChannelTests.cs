using System.Diagnostics;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Base;
using Welbelio.Glow.Lighthouse;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;
using Xunit;
using EnableDisable = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.EnableDisable;
using Create = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.Create;
using ListRoles = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.UserManagement.ListRoles;
using OpenChannel = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.OpenChannel;
using GetSpaceInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetSpaceInfo;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using Manage = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage;
using AutoCompleteSuggestions = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.AutoCompleteSuggestions;
using GetEndpointMetrics = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.GetEndpointMetrics;

namespace Lighthouse.Tests;

/// <summary>
/// The login and RPC channel on 15000 (SPChannelServer.Server and mainChannel), used the way Blaze
/// and the CLI use it: Base's LighthouseConnectionHelper to log in, requests on the main channel.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class ChannelTests(LighthouseFixture fx)
{
    const string Password = "Test-Passw0rd!";

    [Fact]
    public async Task PasswordLogin_InitialUser_IsLetIn()
    {
        await using var client = await fx.LoginAsAdminAsync();
        Assert.True(client.MainChannel.IsOpen);
    }

    [Fact]
    public async Task PasswordLogin_WrongPasswordOrUnknownUser_IsRefused()
    {
        // a user of its own: failed tries count toward the lockout (admin is shared by every test)
        var username = NewUsername();
        await using (var admin = await fx.LoginAsAdminAsync())
            Assert.True((await CreateUserAsync(admin, username, Password, "User")).IsSuccess);

        var error = new AsyncRef<string>();
        Assert.Null(await fx.LoginAsync(username, "not-the-password", error));
        Assert.Equal("Incorrect password.", error.Value);

        error = new AsyncRef<string>();
        Assert.Null(await fx.LoginAsync("no-such-user", LighthouseFixture.AdminPassword, error));
        Assert.Equal("User not found", error.Value);
    }

    [Fact]
    public async Task CreateUser_ThroughMainChannel_NewUserCanLogIn()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var username = NewUsername();
        var rsp = await CreateUserAsync(admin, username, Password, "User");
        Assert.True(rsp.IsSuccess, rsp.Message);
        Assert.True(rsp.userID > 0);

        await using var client = await fx.LoginOrFailAsync(username, Password);
        Assert.True(client.MainChannel.IsOpen);
    }

    [Fact]
    public async Task CreateQuantumSpace_ThroughMainChannel_IsListedAndServed()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var name = "space" + Guid.NewGuid().ToString("N")[..8];
        var rsp = await Send<qSpaceManagement.Create.Response>(admin, new qSpaceManagement.Create.Request { qSpaceName = name, Description = "test space" });
        Assert.True(rsp.IsSuccess, rsp.Message);

        var list = await Send<qSpaceManagement.List.Response>(admin, new qSpaceManagement.List.Request());
        Assert.True(list.IsSuccess, list.Message);
        var space = Assert.Single(list.qSpaces!, q => q.Name == name);
        Assert.Equal("test space", space.Description);
        Assert.True(space.IsOwner);

        // registered for serving as at startup: in memory, with a slot and a data folder
        Assert.True(Registry.QuantumSpaces.TryGetValue(space.Id, out var info));
        Assert.NotNull(info.SlotId);
        Assert.True(Directory.Exists(info.Directory));

        var again = await Send<qSpaceManagement.Create.Response>(admin, new qSpaceManagement.Create.Request { qSpaceName = name });
        Assert.False(again.IsSuccess);
    }

    /// <summary>
    /// The per-quantum-space channel, opened on the main channel as Blaze and the CLI open it
    /// (qSpace.OpenChannel), answers GetSpaceInfo; a user without access to the space is denied it.
    /// </summary>
    [Fact]
    public async Task QuantumSpaceChannel_OpensForAdmin_IsDeniedToUserWithoutAccess()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var defaultSpace = Registry.QuantumSpaces2["Default"];
        await using (var channel = await OpenQuantumSpaceChannelAsync(admin, defaultSpace.Id))
        {
            Assert.NotNull(channel);
            var info = await channel!.SendRequestAsync<GetSpaceInfo.Response>(new GetSpaceInfo.Request()).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(info.IsSuccess);
            Assert.Equal(defaultSpace.Id, info.Id);
            Assert.Equal("Default", info.Name);
        }

        var username = NewUsername();
        Assert.True((await CreateUserAsync(admin, username, Password, "User")).IsSuccess);
        await using var user = await fx.LoginOrFailAsync(username, Password);
        var error = new AsyncRef<string>();
        Assert.Null(await OpenQuantumSpaceChannelAsync(user, defaultSpace.Id, error));
        Assert.StartsWith("Access Denied", error.Value);
    }

    /// <summary>qSpaceChannel's GetDomainBindings, as the other management requests, needs the Management Edit right.</summary>
    [Fact]
    public async Task QuantumSpaceChannel_DomainBindings_AreDeniedToMemberWithoutManagementRight()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var spaceId = await NewSpaceAsync(admin);
        var (username, _) = await NewSpaceMemberAsync(admin, spaceId, new Manage.Roles.Add.Request());
        await using var user = await fx.LoginOrFailAsync(username, Password);
        await using var channel = await OpenQuantumSpaceChannelAsync(user, spaceId);
        var rsp = await channel!.SendRequestAsync<Manage.GetDomainBindings.Response>(new Manage.GetDomainBindings.Request()).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.False(rsp.IsSuccess);
        Assert.True(rsp.IsPermissionDenied);
    }

    /// <summary>qSpaceChannel's log AutoCompleteSuggestions, as the other log reads, needs the Logs View right.</summary>
    [Fact]
    public async Task QuantumSpaceChannel_LogSuggestions_AreDeniedToMemberWithoutLogsRight()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var spaceId = await NewSpaceAsync(admin);
        var (username, _) = await NewSpaceMemberAsync(admin, spaceId, new Manage.Roles.Add.Request());
        await using var user = await fx.LoginOrFailAsync(username, Password);
        await using var channel = await OpenQuantumSpaceChannelAsync(user, spaceId);
        var rsp = await channel!.SendRequestAsync<AutoCompleteSuggestions.Response>(new AutoCompleteSuggestions.Request()).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.False(rsp.IsSuccess);
        Assert.True(rsp.IsPermissionDenied);
    }

    /// <summary>qSpaceChannel's endpoint metrics of a service the space does not have answer "Service not found", as ListEndpoints does.</summary>
    [Fact]
    public async Task QuantumSpaceChannel_EndpointMetrics_OfUnknownService_AnswerServiceNotFound()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        await using var channel = await OpenQuantumSpaceChannelAsync(admin, await NewSpaceAsync(admin));
        var rsp = await channel!.SendRequestAsync<GetEndpointMetrics.Response>(new GetEndpointMetrics.Request { Service = "NoSuchService", Module = "Greeting", MetricsLogCount = 10 }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.False(rsp.IsSuccess);
        Assert.Equal("Service not found", rsp.Message);
    }

    /// <summary>
    /// qSpaceChannel's roles lookup, cached for 3 seconds, is keyed on the user and the space: user u
    /// in space s and user u+1 in space s+1 (u, s even) do not share the cached roles.
    /// </summary>
    [Fact]
    public async Task QuantumSpaceChannel_RoleCheck_TakesNoCachedRolesOfAnotherUserAndSpace()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var space1 = await NewSpaceAsync(admin);
        while (space1 % 2 != 0) space1 = await NewSpaceAsync(admin);
        var space2 = await NewSpaceAsync(admin);
        Assert.Equal(space1 + 1, space2);
        var listUsers = new Manage.Roles.Add.Request { Management_Users = Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions.ManagementUsersPermissions.List };
        var (user1, id1) = await NewSpaceMemberAsync(admin, space1, listUsers);
        while (id1 % 2 != 0) (user1, id1) = await NewSpaceMemberAsync(admin, space1, listUsers);
        var (user2, id2) = await NewSpaceMemberAsync(admin, space2, new Manage.Roles.Add.Request());
        Assert.Equal(id1 + 1, id2);

        await using var client1 = await fx.LoginOrFailAsync(user1, Password);
        await using var client2 = await fx.LoginOrFailAsync(user2, Password);
        await using var channel1 = await OpenQuantumSpaceChannelAsync(client1, space1);
        await using var channel2 = await OpenQuantumSpaceChannelAsync(client2, space2);
        var allowed = await channel1!.SendRequestAsync<Manage.Users.List.Response>(new Manage.Users.List.Request()).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(allowed.IsSuccess, allowed.Message);
        var denied = await channel2!.SendRequestAsync<Manage.Users.List.Response>(new Manage.Users.List.Request()).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(denied.IsPermissionDenied);
    }

    /// <summary>A new quantum space, owned by the connection's user; its id.</summary>
    static async Task<long> NewSpaceAsync(Connection connection)
    {
        var name = "space" + Guid.NewGuid().ToString("N")[..8];
        var rsp = await Send<qSpaceManagement.Create.Response>(connection, new qSpaceManagement.Create.Request { qSpaceName = name });
        Assert.True(rsp.IsSuccess, rsp.Message);
        return Registry.QuantumSpaces2[name].Id;
    }

    /// <summary>A new user (role User) given, in the space, a new role with the request's rights (none: access only); its name and id.</summary>
    async Task<(string username, long id)> NewSpaceMemberAsync(Connection admin, long qSpaceId, Manage.Roles.Add.Request role)
    {
        var username = NewUsername();
        var created = await CreateUserAsync(admin, username, Password, "User");
        Assert.True(created.IsSuccess, created.Message);
        await using var channel = await OpenQuantumSpaceChannelAsync(admin, qSpaceId);
        role.Name = "r" + Guid.NewGuid().ToString("N")[..10];
        var added = await channel!.SendRequestAsync<Manage.Roles.Add.Response>(role).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(added.IsSuccess, added.Message);
        var member = await channel.SendRequestAsync<Manage.Users.Add.Response>(new Manage.Users.Add.Request { UserId = created.userID, Roles = [added.Id] }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(member.IsSuccess, member.Message);
        return (username, created.userID);
    }

    static Task<AsyncChannel> OpenQuantumSpaceChannelAsync(Connection connection, long qSpaceId, AsyncRef<string>? error = null)
        => connection.MainChannel.CreateNewChannelAsync<AsyncChannel>(new OpenChannel.Request { Id = qSpaceId }, ErrorCode: new AsyncRef<int>(), ErrorMessage: error ?? new AsyncRef<string>())
                     .WaitAsync(TimeSpan.FromSeconds(30));

    [Fact]
    public async Task UserRole_AdminRequests_AreRefused()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var username = NewUsername();
        var created = await CreateUserAsync(admin, username, Password, "User");
        Assert.True(created.IsSuccess, created.Message);

        await using var user = await fx.LoginOrFailAsync(username, Password);
        var rsp = await CreateUserAsync(user, NewUsername(), Password, "Administrator");
        Assert.False(rsp.IsSuccess);
        Assert.StartsWith("Access Denied", rsp.Message);

        // a user not allowed to create quantum spaces (AllowCreatingNewQuantumSpaces false)
        var name = "space" + Guid.NewGuid().ToString("N")[..8];
        var space = await Send<qSpaceManagement.Create.Response>(user, new qSpaceManagement.Create.Request { qSpaceName = name });
        Assert.False(space.IsSuccess);
        Assert.StartsWith("Access Denied", space.Message);
        Assert.False(Registry.QuantumSpaces2.ContainsKey(name));

        // ... while one given "Can create new Quantum Spaces" may, and owns the space
        var creator = NewUsername();
        Assert.True((await CreateUserAsync(admin, creator, Password, "User", allowCreatingSpaces: true)).IsSuccess);
        await using var creatorClient = await fx.LoginOrFailAsync(creator, Password);
        var allowed = await Send<qSpaceManagement.Create.Response>(creatorClient, new qSpaceManagement.Create.Request { qSpaceName = name });
        Assert.True(allowed.IsSuccess, allowed.Message);
        Assert.True(Registry.QuantumSpaces2.TryGetValue(name, out var spaceInfo));
        Assert.Equal(await UserIdAsync(creator), spaceInfo.OwnerId);
    }

    /// <summary>Server.RegisterFailedLoginAttempt: more than 5 failures within 10 minutes lock the user for 15 minutes.</summary>
    [Fact]
    public async Task Login_AfterSixFailedTries_UserIsLockedOut()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var username = NewUsername();
        Assert.True((await CreateUserAsync(admin, username, Password, "User")).IsSuccess);

        var error = new AsyncRef<string>();
        for (int i = 0; i < 5; i++)
        {
            Assert.Null(await fx.LoginAsync(username, "wrong", error));
            Assert.Equal("Incorrect password.", error.Value);
        }
        Assert.Null(await fx.LoginAsync(username, "wrong", error));
        Assert.StartsWith("Too many failed login attempts", error.Value);

        // the right password is refused while locked
        error = new AsyncRef<string>();
        Assert.Null(await fx.LoginAsync(username, Password, error));
        Assert.StartsWith("Too many failed login attempts", error.Value);
    }

    /// <summary>
    /// LighthouseConnectionHelper: over RSA_AES, a host other than 127.0.0.1 or localhost needs the
    /// server's public key, for the built-in root user as for any other.
    /// </summary>
    [Fact]
    public async Task RootLogin_OtherHostWithoutServerKey_IsRefused()
    {
        var error = new AsyncRef<string>();
        await using var connection = await LighthouseConnectionHelper.StartLighthouseConnection("127.0.0.2", LighthouseFixture.ChannelPort, SecurityModes.RSA_AES, "root",
                                                                                           Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash("root")!, false, null!, false, default, error);
        Assert.Null(connection);
        Assert.Equal("No public key for server found in connection profile", error.Value);
    }

    /// <summary>Server.IsUserAllowedToLogin: User.AllowedIp null = loopback only, "*" = any, else the source IP(s).</summary>
    [Fact]
    public async Task Login_UserAllowedIP_FiltersSource()
    {
        await using var admin = await fx.LoginAsAdminAsync();

        var elsewhere = NewUsername();
        Assert.True((await CreateUserAsync(admin, elsewhere, Password, "User", allowedIP: "10.9.9.9")).IsSuccess);
        var error = new AsyncRef<string>();
        Assert.Null(await fx.LoginAsync(elsewhere, Password, error));
        Assert.StartsWith("Source IP not allowed for user", error.Value);

        var any = NewUsername();
        Assert.True((await CreateUserAsync(admin, any, Password, "User", allowedIP: "*")).IsSuccess);
        await (await fx.LoginOrFailAsync(any, Password)).DisposeAsync();

        // the CLI's "comma separated ips"
        var listed = NewUsername();
        Assert.True((await CreateUserAsync(admin, listed, Password, "User", allowedIP: "10.9.9.9,127.0.0.1")).IsSuccess);
        await (await fx.LoginOrFailAsync(listed, Password)).DisposeAsync();
    }

    /// <summary>Server.IsUserAllowedToLogin: a user disabled through UserManagement.EnableDisable is refused until enabled again.</summary>
    [Fact]
    public async Task Login_DisabledUser_IsRefused()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var username = NewUsername();
        Assert.True((await CreateUserAsync(admin, username, Password, "User")).IsSuccess);

        var off = await Send<EnableDisable.Response>(admin, new EnableDisable.Request { Username = username, NewState = false });
        Assert.True(off.IsSuccess, off.Message);
        var error = new AsyncRef<string>();
        Assert.Null(await fx.LoginAsync(username, Password, error));
        Assert.Equal($"User '{username}' is disabled", error.Value);

        var on = await Send<EnableDisable.Response>(admin, new EnableDisable.Request { Username = username, NewState = true });
        Assert.True(on.IsSuccess, on.Message);
        await (await fx.LoginOrFailAsync(username, Password)).DisposeAsync();
    }

    /// <summary>
    /// Key login: the user holds an OpenSSH public key (added as the CLI's "user add" does); the
    /// connection helper offers the agent's keys (SSH_AUTH_SOCK), the server challenges with the
    /// matching one and checks the agent's signature.
    /// </summary>
    [Fact]
    public async Task SshKeyLogin_WithKeyInAgent_IsLetIn()
    {
        var dir = Path.Combine(fx.TempPath, "ssh-" + Guid.NewGuid().ToString("N")[..8]);
        Directory.CreateDirectory(dir);
        var keyFile = Path.Combine(dir, "id_rsa");
        var sock = Path.Combine(dir, "agent.sock");
        Assert.Equal(0, (await RunAsync("ssh-keygen", "-q", "-t", "rsa", "-b", "2048", "-N", "", "-C", "tests@lighthouse", "-f", keyFile)).code);
        var agent = Process.Start(new ProcessStartInfo("ssh-agent", ["-D", "-a", sock]) { RedirectStandardOutput = true, RedirectStandardError = true })!;
        var oldSock = Environment.GetEnvironmentVariable("SSH_AUTH_SOCK");
        try
        {
            for (int i = 0; i < 50 && !File.Exists(sock); i++) await Task.Delay(100);
            var (code, output) = await RunAsync("ssh-add", [keyFile], ("SSH_AUTH_SOCK", sock));
            Assert.True(code == 0, "ssh-add failed: " + output);

            await using var admin = await fx.LoginAsAdminAsync();
            var username = NewUsername();
            var publicKey = Welbelio.Cryptography.SshKey.DecodeSshPublicKey(File.ReadAllText(keyFile + ".pub").Trim(), out var comment);
            Assert.False(string.IsNullOrWhiteSpace(publicKey));
            var created = await Send<Create.Response>(admin, new Create.Request
            {
                UserName = username, Name = username, Email = username + "@localhost", RoleId = await RoleIdAsync(admin, "User"),
                AuthenticationMode = Create.Request.AuthenticationModes.SSHKey, SSHKey = publicKey, SSHKeyComment = comment,
            });
            Assert.True(created.IsSuccess, created.Message);

            // without the agent there is nothing to log in with
            Environment.SetEnvironmentVariable("SSH_AUTH_SOCK", null);
            var error = new AsyncRef<string>();
            Assert.Null(await fx.LoginAsync(username, null, error));
            Assert.Equal("No authentication method found.", error.Value);

            Environment.SetEnvironmentVariable("SSH_AUTH_SOCK", sock);
            error = new AsyncRef<string>();
            await using var client = await fx.LoginAsync(username, null, error);
            Assert.True(client is not null, "key login failed: " + error.Value);

            await using var db = Registry.DB_Master.GetDB();
            var audit = await db.Audit_UserLogins.Where(a => a.User.Username == username).ToListAsync();
            Assert.Equal((int)AuthMethods.AuthKey, Assert.Single(audit).AuthMethod);
        }
        finally
        {
            Environment.SetEnvironmentVariable("SSH_AUTH_SOCK", oldSock);
            try { agent.Kill(); } catch { }
        }
    }

    /// <summary>
    /// Program.SelectWebUICertificate: the web UI's HTTPS port serves the certificate named by
    /// Configs.WebUI.SystemCertificateName from the main database.
    /// </summary>
    [Fact]
    public async Task WebUIHttps_ServesConfiguredSystemCertificate()
    {
        byte[] expected;
        await using (var db = Registry.DB_Master.GetDB())
        {
            var cert = await db.Certificates.FirstAsync(c => c.Name == LighthouseFixture.WebUICertificateName);
            using var x509 = X509CertificateLoader.LoadPkcs12(cert.FileData, cert.Password ?? string.Empty);
            expected = x509.RawData;
        }

        using var tcp = new TcpClient();
        await tcp.ConnectAsync("127.0.0.1", fx.WebUIHttpsPort);
        await using var ssl = new SslStream(tcp.GetStream(), false, (_, _, _, _) => true);
        await ssl.AuthenticateAsClientAsync("localhost").WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(expected, ssl.RemoteCertificate!.GetRawCertData());
    }

    static readonly System.Collections.Concurrent.ConcurrentDictionary<string, long> roleIds = new();

    static string NewUsername() => "u" + Guid.NewGuid().ToString("N")[..10];

    static async Task<T> Send<T>(Connection connection, object request) where T : class
        => await ((CommonRPCChannelBase)connection.MainChannel).SendRequestAsync<T>(request, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));

    static async Task<long> RoleIdAsync(Connection connection, string roleName)
    {
        var roles = await Send<ListRoles.Response>(connection, new ListRoles.Request());
        Assert.True(roles.IsSuccess, roles.Message);
        return roles.Roles.Values.Single(r => r.Name == roleName).Id;
    }

    /// <summary>UserManagement.Create as the CLI's "user add" sends it (password mode); the role is looked up with the admin's ListRoles.</summary>
    async Task<Create.Response> CreateUserAsync(Connection connection, string username, string password, string roleName, string? allowedIP = null, bool allowCreatingSpaces = false)
    {
        if (!roleIds.TryGetValue(roleName, out var roleId))
        {
            await using var admin = await fx.LoginAsAdminAsync();
            roleIds[roleName] = roleId = await RoleIdAsync(admin, roleName);
        }
        return await Send<Create.Response>(connection, new Create.Request
        {
            UserName = username, Name = username, Email = username + "@localhost", RoleId = roleId,
            AuthenticationMode = Create.Request.AuthenticationModes.Password,
            PasswordHash = Welbelio.Glow.API.Internal.Lighthouse.Helpers.PasswordHash(password)!,
            AllowedIP = allowedIP!,
            AllowCreatingNewQuantumSpaces = allowCreatingSpaces,
        });
    }

    static async Task<long> UserIdAsync(string username)
    {
        await using var db = Registry.DB_Master.GetDB();
        return await db.Users.Where(u => u.Username == username).Select(u => u.Id).SingleAsync();
    }

    static async Task<(int code, string output)> RunAsync(string file, IEnumerable<string> args, params (string key, string value)[] env)
    {
        var psi = new ProcessStartInfo(file, args) { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var (k, v) in env) psi.Environment[k] = v;
        using var p = Process.Start(psi)!;
        var output = await p.StandardOutput.ReadToEndAsync() + await p.StandardError.ReadToEndAsync();
        await p.WaitForExitAsync().WaitAsync(TimeSpan.FromSeconds(30));
        return (p.ExitCode, output);
    }

    static Task<(int code, string output)> RunAsync(string file, params string[] args) => RunAsync(file, (IEnumerable<string>)args);
}
