using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Services;

/// <summary>
/// The Welbelio Glow cloud account, kept on an outside cloud service. The service's address is
/// the "cloud_services_address" setting, else <see cref="DefaultServiceAddress"/> (the cloud
/// services address the Lighthouse uses too). The session (user, token, expiry) is stored with
/// MessagePack in the user's folder so it survives restarts.
/// </summary>
public class CloudAccountService : ICloudAccountService {
    public const string DefaultServiceAddress = "https://cloud-services.example/Glow.BlazeServices/v1/";
    readonly IPlatformServices platformServices;

    /// <summary>Session state as stored on disk (serialized by the generated MessagePack resolver).</summary>
    [MessagePackObject(true)]
    public class SessionData {
        public Guid? UserId { get; set; }
        public string Username { get; set; }
        public string Token { get; set; }
        public DateTime Expires { get; set; }
    }

    static readonly string sessionPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welbelio", "Glow", "Blaze", "cloudsession.bin");

    readonly HttpClient http = new HttpClient();
    SessionData session = new SessionData();

    public CloudAccountService(IPlatformServices platformServices) {
        this.platformServices = platformServices;
        try {
            if( File.Exists(sessionPath) )
                session = MessagePackSerializer.Deserialize<SessionData>(File.ReadAllBytes(sessionPath)) ?? new SessionData();
        }
        catch {
            session = new SessionData();
        }
    }

    public string Token => session.Token;
    public Guid? UserId => session.UserId;
    public string Username => session.Username;
    public DateTime Expires => session.Expires;

    async Task<Uri> address(string path) {
        string baseAddress = (await platformServices.ReadConfiguration("cloud_services_address")).TrimOrNull() ?? DefaultServiceAddress;
        return new Uri(new Uri(baseAddress.EndsWith('/') ? baseAddress : baseAddress + "/"), path);
    }

    async Task<HttpRequestMessage> request(HttpMethod method, string path) {
        var msg = new HttpRequestMessage(method, await address(path));
        if( !string.IsNullOrWhiteSpace(session.Token) )
            msg.Headers.Authorization = new AuthenticationHeaderValue("Bearer", session.Token);
        return msg;
    }

    void save() {
        Directory.CreateDirectory(Path.GetDirectoryName(sessionPath)!);
        File.WriteAllBytes(sessionPath, MessagePackSerializer.Serialize(session));
    }

    public async Task<bool> CheckSession() {
        if( string.IsNullOrWhiteSpace(session.Token) || DateTime.UtcNow >= session.Expires )
            return false;
        try {
            using var resp = await http.SendAsync(await request(HttpMethod.Get, "account/session"));
            return resp.IsSuccessStatusCode;
        }
        catch {
            return false;
        }
    }

    public async Task Login(CancellationToken cancellationToken) {
        using var resp = await http.SendAsync(await request(HttpMethod.Post, "account/login"), cancellationToken);
        resp.EnsureSuccessStatusCode();
        session = await resp.Content.ReadFromJsonAsync<SessionData>(cancellationToken) ?? new SessionData();
        save();
    }

    public async Task Logout() {
        try {
            using var resp = await http.SendAsync(await request(HttpMethod.Post, "account/logout"));
        }
        finally {
            session = new SessionData();
            save();
        }
    }

    public async Task SyncConnections(CancellationToken cancellationToken) {
        using var resp = await http.SendAsync(await request(HttpMethod.Post, "connections/sync"), cancellationToken);
        resp.EnsureSuccessStatusCode();
    }

    public async Task DeleteConnection(long cloudId) {
        using var resp = await http.SendAsync(await request(HttpMethod.Delete, $"connections/{cloudId}"));
        resp.EnsureSuccessStatusCode();
    }

    public async Task DeleteConnections(List<long> cloudIds) {
        foreach( long id in cloudIds )
            await DeleteConnection(id);
    }
}
