using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio;
using Welbelio.Glow.Base.Logging;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Xunit;
using qSpaceManagement = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

namespace Lighthouse.Tests;

/// <summary>A service's log batch as the logging bus hands it to the space's LogDBWriter.</summary>
[Collection(LighthouseCollection.Name)]
public sealed class LogBatchTests(LighthouseFixture fx)
{
    [Fact]
    public async Task Batch_with_an_empty_message_and_an_empty_exception_text_is_stored()
    {
        var qs = BusTests.DefaultSpace();
        var ray = RayId.Generate();
        var nonce = (uint)Random.Shared.Next(1, int.MaxValue);
        var exceptionText = "System.Exception: log batch test " + nonce;
        LogMsgBatch.LogMsg entry(uint n, string message, string exception) => new()
        {
            PhotonId = new PhotonId { RayId = ray, Nonce = n },
            TimestampTicks = DateTime.UtcNow.Ticks,
            Category = "LogBatchTests",
            LogLevel = Microsoft.Extensions.Logging.LogLevel.Information,
            Message = message,
            Exception = exception,
        };
        var req = new LogMsgBatch.Request
        {
            qSpace = qs.Id,
            ServiceName = "LogBatchTests",
            Batch = [entry(nonce, "", ""), entry(nonce + 1, "after an empty line", exceptionText)],
        };
        // the sender, as the fiber sets it on a received message
        req.SetEntityId("SH-LogBatchTests");
        req.SetEntityType(nameof(EntityTypes.MWA_Service));
        var rsp = await LogMsg.Handle(req, CancellationToken.None);
        Assert.True(rsp.IsSuccess);

        // both entries are written; the exception text is kept in StringsException
        List<(long? MessageId, string? Exception)> stored = [];
        for (var i = 0; i < 60 && stored.Count < 2; i++)
        {
            await Task.Delay(500);
            await using var db = Registry.DB_Logging.GetDB();
            stored = (await db.GetLogEntries(qs.SlotId!.Value)!.AsNoTracking()
                .Where(e => e.PhotonId_Nonce == nonce || e.PhotonId_Nonce == nonce + 1)
                .OrderBy(e => e.PhotonId_Nonce)
                .Select(e => new { e.MessageId, Exception = e.Exception!.String }).ToListAsync())
                .Select(e => (e.MessageId, e.Exception)).ToList();
        }
        Assert.Equal(2, stored.Count);
        Assert.Null(stored[0].MessageId);
        Assert.Null(stored[0].Exception);
        Assert.NotNull(stored[1].MessageId);
        Assert.Equal(exceptionText, stored[1].Exception);
    }

    [Fact]
    public async Task Email_masking_Custom30_stores_a_short_address_fully_masked_and_a_long_one_as_first_and_last_three()
    {
        // a space created as Blaze's form creates it, with e-mails masked as Custom30
        var name = "mask" + Guid.NewGuid().ToString("N")[..8];
        await using (var admin = await fx.LoginAsAdminAsync())
        {
            var created = await ((CommonRPCChannelBase)admin.MainChannel).SendRequestAsync<qSpaceManagement.Create.Response>(
                new qSpaceManagement.Create.Request { qSpaceName = name, LoggingHandlingMode_Email = PIIHandlingModes.Custom30 },
                MessagePriority.HighPriority).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
            Assert.True(created.IsSuccess, created.Message);
        }
        var qs = Registry.QuantumSpaces2[name];

        // as SrvHost's logger sends it
        var bus = new BusTests(fx);
        await using var fiber = await bus.StartAppFiberAsync(qs.Id, "masksvc");
        var photon = PhotonId.Generate();
        await using (var logging = new EntityLoggingService(fiber, false))
            Assert.NotNull(logging.SubmitLog(Microsoft.Extensions.Logging.LogLevel.Information, qs.Id, "masksvc", photon, "Tests",
                "short ab@c.io and long someone@example.com here"));

        // read as Blaze reads a ray
        var entry = Assert.Single((await bus.ReadRayAsync(qs.Id, photon.RayId.ToString(), TimeSpan.FromSeconds(20))).Entries!);
        Assert.Equal("short ****** and long som******com here", entry.Message);
        Assert.DoesNotContain("ab@c.io", entry.Message);
    }

    [Fact]
    public async Task Sqlite_logging_database_at_its_first_migration_rolls_back_to_empty()
    {
        var file = Path.Combine(Path.GetTempPath(), "glow-logging-" + Guid.NewGuid().ToString("N") + ".db");
        var db = new Database<dbLoggingSchemaContext>("Data Source=" + file, typeof(dbLoggingSchemaContext_Sqlite));
        using var context = db.GetDB();
        try
        {
            // v0 applied, then reverted by its Down
            var migrator = context.GetService<IMigrator>();
            await migrator.MigrateAsync(context.Database.GetMigrations().First());
            await migrator.MigrateAsync("0");
            Assert.Empty(context.Database.GetAppliedMigrations());
        }
        finally
        {
            await context.Database.EnsureDeletedAsync();
        }
    }
}
