using Xunit;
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
}
