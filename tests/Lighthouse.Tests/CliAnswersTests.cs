using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.SDK;
using Xunit;

namespace Lighthouse.Tests;

/// <summary>What the CLI stores for the answers its help and prompts describe.</summary>
public sealed partial class CliTests
{
    [Fact]
    public async Task UserAdd_StarAllowsAllIPs_QSpaceCreate_DefaultsToDevelopment()
    {
        // "Allowed IP : leave blank or * for all"
        var username = "c" + Guid.NewGuid().ToString("N")[..10];
        var (code, output) = await RunCliAsync($"1\n{Password}\n{Password}\n2\nStar User\nstar@example.com\n\n*\n", "user", "add", username);
        Assert.True(code == 0, output);

        // "Type : ... (defaults to Development)"
        var name = "cliqs" + Guid.NewGuid().ToString("N")[..8];
        (code, output) = await RunCliAsync("", "qspace", "create", name);
        Assert.True(code == 0, output);

        await using var db = Registry.DB_Master.GetDB();
        Assert.Equal("*", (await db.Users.SingleAsync(u => u.Username == username)).AllowedIp);
        Assert.Equal(QuantumSpaceTypes.Development, (await db.QuantumSpaces.SingleAsync(q => q.Name == name)).Type);
    }
}
