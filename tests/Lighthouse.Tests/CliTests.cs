using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.SDK;
using Xunit;
using CliProgram = Welbelio.Glow.Lighthouse.CLI.Program;

namespace Lighthouse.Tests;

/// <summary>
/// The Lighthouse CLI in script mode, run through its own Program.Main (log in, dispatch the
/// command in the arguments, answer the handler's questions from standard input, exit code)
/// against the fixture's Lighthouse on 127.0.0.1:15000.
/// </summary>
[Collection(LighthouseCollection.Name)]
public sealed partial class CliTests(LighthouseFixture fx)
{
    const string Password = "Cli-Passw0rd!";

    [Fact]
    public async Task UserAdd_AnswersFromInput_NewUserCanLogIn()
    {
        var username = "c" + Guid.NewGuid().ToString("N")[..10];
        // mode 1 (password), password twice, role 2 (User), name, email, description, allowed IP
        var (code, output) = await RunCliAsync($"1\n{Password}\n{Password}\n2\nCli User\ncli@example.com\n\n\n", "user", "add", username);

        Assert.True(code == 0, output);
        Assert.Contains("User added successfully!", output);
        await using var client = await fx.LoginOrFailAsync(username, Password);
        Assert.True(client.MainChannel.IsOpen);
    }

    [Fact]
    public async Task QSpaceCreate_WithEnvironmentName_ThenMaintenanceEnable_AreStored_ThenDeleteRemovesIt()
    {
        var name = "cliqs" + Guid.NewGuid().ToString("N")[..8];
        var (code, output) = await RunCliAsync("", "qspace", "create", name, "-Type:Production", "-EnvironmentName:staging");
        Assert.True(code == 0, output);

        (code, output) = await RunCliAsync("", "qspace", "maintenance_enable", name);
        Assert.True(code == 0, output);
        Assert.Contains("Quantum space maintenance mode enabled successfully!", output);

        await using var db = Registry.DB_Master.GetDB();
        var space = await db.QuantumSpaces.SingleAsync(q => q.Name == name);
        Assert.Equal("staging", space.EnvironmentName);
        Assert.Equal(QuantumSpaceTypes.Production, space.Type);
        Assert.True(space.IsInMaintenance);
        // what the CLI leaves unset keeps the new space's defaults (a rate limit of 0 refuses every request)
        Assert.Equal(90000, space.GlobalRateLimit);
        Assert.Equal("SAMEORIGIN", space.XFrameOptions);

        // deleting takes the space's jobs and slot reservation with it
        (code, output) = await RunCliAsync("", "qspace", "delete", name);
        Assert.True(code == 0, output);
        await using var db2 = Registry.DB_Master.GetDB();
        Assert.False(await db2.QuantumSpaces.AnyAsync(q => q.Name == name));
    }

    [Fact]
    public async Task AuthKeyAdd_List_Delete_OnTheDefaultSpace()
    {
        var keyName = "clikey" + Guid.NewGuid().ToString("N")[..8];
        var (code, output) = await RunCliAsync("", "qspace", "authkey", "add", "Default", keyName, "Greeting");
        Assert.True(code == 0, output);
        // the created key is shown once, in the reply to the add
        var shownKey = output.Split('\n').Single(l => l.StartsWith("Service AuthKey : ")).Substring("Service AuthKey : ".Length).Trim();
        Assert.NotEqual("", shownKey);

        (code, output) = await RunCliAsync("", "qspace", "authkey", "list", "Default");
        Assert.True(code == 0, output);
        var json = output.Split('\n').Single(l => l.StartsWith("[{"));
        var listed = JsonDocument.Parse(json).RootElement.EnumerateArray().Single(k => k.GetProperty("KeyName").GetString() == keyName);
        Assert.Equal("Greeting", listed.GetProperty("ServiceName").GetString());
        Assert.Equal(shownKey, listed.GetProperty("Key").GetString());
        var keyId = listed.GetProperty("Id").GetInt64();

        (code, output) = await RunCliAsync("", "qspace", "authkey", "delete", "Default", keyId.ToString());
        Assert.True(code == 0, output);
        await using var db = Registry.DB_Master.GetDB();
        Assert.False(await db.ServiceAuthKeys.AnyAsync(k => k.Id == keyId));
    }

    [Fact]
    public async Task ScriptMode_FailedCommand_ExitsWithOne()
    {
        // refused by the server (the handler prints the error and returns)
        var (code, output) = await RunCliAsync($"1\n{Password}\n{Password}\n2\nAdmin Again\nadmin@example.com\n\n\n", "user", "add", LighthouseFixture.AdminUsername);
        Assert.Equal(1, code);
        Assert.Contains("already exists", output);

        // a lookup the handler makes throws
        (code, output) = await RunCliAsync("", "qspace", "delete", "no-such-space");
        Assert.Equal(1, code);
        Assert.Contains("*** ERROR : Could not find quantum space 'no-such-space'", output);

        // no such command
        (code, output) = await RunCliAsync("", "qspace", "frobnicate");
        Assert.Equal(1, code);
        Assert.Contains("Unknown command", output);
    }

    /// <summary>
    /// Runs the CLI as `CLI 127.0.0.1 -user:admin -password:admin &lt;command&gt;` with the given
    /// standard input; returns its exit code and what it printed.
    /// </summary>
    static async Task<(int Code, string Output)> RunCliAsync(string input, params string[] command)
    {
        var stdin = Console.In;
        var stdout = Console.Out;
        var output = new StringWriter();
        // the Lighthouse in this process goes on writing to the console: its writes and the read below take one lock
        var synced = TextWriter.Synchronized(output);
        Console.SetIn(new StringReader(input));
        Console.SetOut(synced);
        try
        {
            var code = await CliProgram.Main(["127.0.0.1", "-user:" + LighthouseFixture.AdminUsername, "-password:" + LighthouseFixture.AdminPassword, .. command])
                                       .WaitAsync(TimeSpan.FromSeconds(60));
            lock (synced)
                return (code, output.ToString().Replace("\r", ""));
        }
        finally
        {
            Console.SetIn(stdin);
            Console.SetOut(stdout);
        }
    }
}
