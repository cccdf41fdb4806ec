using Microsoft.EntityFrameworkCore;
using Welbelio;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.Lighthouse;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using AlertAddEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Alerts.AddEdit;
using HasIncident = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.HasIncident;

namespace Lighthouse.Tests;

/// <summary>The dashboard's incident badge: a quantum space's active incidents, their highest type and count.</summary>
[Collection(LighthouseCollection.Name)]
public sealed class IncidentTests(LighthouseFixture fx)
{
    [Fact]
    public async Task HasIncident_OnTheSpaceChannel_AnswersAlsoWithNoActiveIncident()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var channel = await BusTests.OpenQuantumSpaceChannelAsync(admin, BusTests.DefaultSpace().Id);
        var rsp = await channel.SendRequestAsync<HasIncident.Response>(new HasIncident.Request()).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(rsp.IsSuccess, rsp.Message);
        Assert.Equal(rsp.ActiveIncidents == 0, rsp.IncidentType is null);
    }

    [Fact]
    public async Task A_system_incident_is_mailed_to_the_administrator()
    {
        using var smtp = await DeploymentAlertTests.MailToAdminAsync();
        var title = "Certificate renew failed " + Guid.NewGuid().ToString("N")[..8];
        await Welbelio.Glow.Lighthouse.Helpers.ReportIncident(Welbelio.Glow.SDK.IncidentTypes.Error, null, title, "renewal failed", "Lighthouse.Cert:Renewal");

        // the push worker starts 15 s after its first use
        var mail = await smtp.WaitForAsync(m => m.Contains(title), TimeSpan.FromSeconds(60));
        Assert.Contains("admin@test.local", mail);
    }

    [Fact]
    public async Task An_incident_is_mailed_by_SMTP_also_with_no_sender_address_set()
    {
        using var smtp = await DeploymentAlertTests.MailToAdminAsync();
        await Welbelio.Glow.Lighthouse.Registry.WriteConfig("Email", (string?)null);
        var title = "No sender " + Guid.NewGuid().ToString("N")[..8];
        await Welbelio.Glow.Lighthouse.Helpers.ReportIncident(Welbelio.Glow.SDK.IncidentTypes.Error, null, title, "no sender address", "Lighthouse.Cert:Renewal");

        var mail = await smtp.WaitForAsync(m => m.Contains(title), TimeSpan.FromSeconds(60));
        Assert.Contains("admin@test.local", mail);
    }

    [Fact]
    public async Task A_system_alert_with_no_space_raises_its_incident()
    {
        await using var admin = await fx.LoginAsAdminAsync();
        var title = "System alert fired " + Guid.NewGuid().ToString("N")[..8];
        var rsp = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<AlertAddEdit.Response>(new AlertAddEdit.Request
        {
            IsSystemAlerts = true, Name = "system_" + Guid.NewGuid().ToString("N")[..8], IsEnabled = true, ActivationRule = "1", Cooldowntime = 60,
            ActionJson = new ActionSchema { Actions = [$"incidents.create(\"Warning\", \"{title}\", \"rule 1 holds\", \"tests\")"] }.ToJSON(),
        }, MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(rsp.IsSuccess, rsp.Message);

        Incident? incident = null;
        for (var i = 0; i < 60 && incident == null; i++)
        {
            await Task.Delay(1000);
            await using var db = Registry.DB_Master.GetDB();
            incident = await db.Incidents.AsNoTracking().FirstOrDefaultAsync(x => x.Title == title);
        }
        Assert.NotNull(incident);
        Assert.Null(incident.QuantumSpaceId);
    }
}
