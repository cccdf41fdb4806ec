using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using AlertAddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit;

namespace Lighthouse.Tests;

/// <summary>
/// A deployment's Service rows, a space alert on them raising its incident, and the incident's
/// mail to the space's users by the e-mail settings (SMTP on loopback).
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed class DeploymentAlertTests(LighthouseFixture fx)
{
    [Fact]
    public async Task Deployed_services_are_kept_and_a_space_alert_raises_its_incident_mailed_to_the_space_users()
    {
        using var smtp = await MailToAdminAsync();
        var space = await DeployExampleAsync(fx);
        await using (var db = Registry.DB_Master.GetDB())
        {
            var service = Assert.Single(await db.Services.Where(s => s.QuantumSpaceId == space.Id).ToListAsync());
            Assert.Equal(("ExampleService", "exampleservice", true, space.DeploymentId), (service.Name, service.NameNORMALIZED, service.IsEnabled, service.DeploymentId));
        }

        // two alerts as Blaze's Manage/Alerts page sends them: a true rule and a false one
        using var connection = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(connection, space.Id);
        var title = "Alert fired " + Guid.NewGuid().ToString("N")[..8];
        async Task<long> addAlert(string name, string rule)
        {
            var rsp = await channel.SendRequestAsync<AlertAddEdit.Response>(new AlertAddEdit.Request
            {
                Name = name, Description = name, IsEnabled = true, ActivationRule = rule, Cooldowntime = 60,
                ActionJson = new ActionSchema { Actions = [$"incidents.create(\"Warning\", \"{title} {name}\", \"rule {rule} holds\", \"tests\")"] }.ToJSON(),
            }).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(rsp.IsSuccess, rsp.Message);
            return rsp.Id;
        }
        var trueAlert = await addAlert("true", "1");
        var falseAlert = await addAlert("false", "0");

        Incident? incident = null;
        for (var i = 0; i < 60 && incident == null; i++)
        {
            await Task.Delay(1000);
            await using var db = Registry.DB_Master.GetDB();
            incident = await db.Incidents.AsNoTracking().FirstOrDefaultAsync(x => x.Title == title + " true");
        }
        Assert.NotNull(incident);
        Assert.Equal(space.Id, incident.QuantumSpaceId);
        await using (var db = Registry.DB_Master.GetDB())
        {
            Assert.False(await db.Incidents.AnyAsync(x => x.Title == title + " false"));
            Assert.Equal(AlertStates.Active, (await db.Alerts.SingleAsync(a => a.Id == trueAlert)).AlertState);
            Assert.Equal(AlertStates.Idle, (await db.Alerts.SingleAsync(a => a.Id == falseAlert)).AlertState);
        }

        // the incident's mail (the push worker starts 15 s after its first use)
        var mail = await smtp.WaitForAsync(m => m.Contains(title + " true"), TimeSpan.FromSeconds(60));
        Assert.Contains("admin@test.local", mail);
    }

    /// <summary>Lighthouse's mail set to an SMTP sink on loopback, the admin's address admin@test.local.</summary>
    internal static async Task<SmtpSink> MailToAdminAsync()
    {
        var smtp = new SmtpSink();
        foreach (var (key, value) in new[] { ("Email", "lighthouse@test.local"), ("SMTP_HN", "127.0.0.1"), ("SMTP_HP", smtp.Port.ToString()), ("SMTP_U", "glow"), ("SMTP_P", "glow") })
            await Registry.WriteConfig(key, value);
        await using var db = Registry.DB_Master.GetDB();
        var admin = await db.Users.SingleAsync(u => u.Username == LighthouseFixture.AdminUsername);
        admin.Email = "admin@test.local";
        admin.EmailNotifications = true;
        await db.SaveChangesAsync();
        return smtp;
    }

    /// <summary>The example service compiled by the Hologram compiler and pushed by the Deployer to a new space, as DeployTests does.</summary>
    internal static async Task<QuantumSpaceInfo> DeployExampleAsync(LighthouseFixture fx)
    {
        var space = "alerts" + Guid.NewGuid().ToString("N")[..8];
        var tmp = Path.Combine(fx.TempPath, space);
        using (var admin = await fx.LoginAsAdminAsync())
        {
            var created = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<qSpaceManagement.Create.Response>(
                new qSpaceManagement.Create.Request { qSpaceName = space }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(created.IsSuccess, created.Message);
        }
        var code = await Welbelio.Glow.Deployer.Program.Main([space, $"{LighthouseFixture.AdminUsername}:{LighthouseFixture.AdminPassword}",
            await Glow.Tests.ExampleHologram.CompileAsync(tmp), "127.0.0.1", "-quiet", "-ignore_rollout"]).WaitAsync(TimeSpan.FromMinutes(2));
        Assert.Equal(0, code);
        return Registry.QuantumSpaces.Values.Single(q => q.Name == space);
    }

    /// <summary>
    /// An SMTP listener on loopback that accepts any login and keeps each message (envelope and
    /// data) as text.
    /// </summary>
    internal sealed class SmtpSink : IDisposable
    {
        readonly TcpListener listener = new(IPAddress.Loopback, 0);
        readonly List<string> messages = [];
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public SmtpSink()
        {
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    using var client = await listener.AcceptTcpClientAsync();
                    await using var stream = client.GetStream();
                    using var reader = new StreamReader(stream, Encoding.ASCII);
                    await using var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                    var message = new StringBuilder();
                    await writer.WriteLineAsync("220 sink");
                    for (string? line; (line = await reader.ReadLineAsync()) != null;)
                    {
                        var verb = line.Split(' ')[0].ToUpperInvariant();
                        if (verb == "EHLO") await writer.WriteLineAsync("250-sink\r\n250 AUTH PLAIN LOGIN");
                        else if (verb == "AUTH" && line.Split(' ').Length == 2) { await writer.WriteLineAsync("334 "); await reader.ReadLineAsync(); if (line.EndsWith("LOGIN", StringComparison.OrdinalIgnoreCase)) { await writer.WriteLineAsync("334 "); await reader.ReadLineAsync(); } await writer.WriteLineAsync("235 ok"); }
                        else if (verb == "AUTH") await writer.WriteLineAsync("235 ok");
                        else if (verb == "DATA")
                        {
                            await writer.WriteLineAsync("354 go");
                            for (string? data; (data = await reader.ReadLineAsync()) != null && data != ".";)
                                message.AppendLine(data);
                            lock (messages) messages.Add(message.ToString());
                            await writer.WriteLineAsync("250 kept");
                        }
                        else if (verb == "QUIT") { await writer.WriteLineAsync("221 bye"); break; }
                        else { message.AppendLine(line); await writer.WriteLineAsync("250 ok"); }
                    }
                }
            });
        }

        public async Task<string> WaitForAsync(Func<string, bool> match, TimeSpan timeout)
        {
            for (var end = DateTime.UtcNow + timeout; DateTime.UtcNow < end; await Task.Delay(250))
                lock (messages)
                    if (messages.FirstOrDefault(match) is { } found)
                        return found;
            throw new TimeoutException("no mail came");
        }

        public void Dispose() => listener.Stop();
    }
}
