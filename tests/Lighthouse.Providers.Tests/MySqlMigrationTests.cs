using Welbelio;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.Lighthouse.MetricsDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace Lighthouse.Providers.Tests;

/// <summary>
/// Lighthouse's four databases on MySql (MariaDB here), each migrated from an empty database to the
/// latest model through the Database object Program.Startup.cs builds for Provider "MySql".
/// </summary>
public class MySqlMigrationTests
{
    [MySqlTheory]
    [InlineData("main")]
    [InlineData("logging")]
    [InlineData("metrics")]
    [InlineData("appdata")]
    public async Task FreshDatabase_MigratesToTheModel(string database)
    {
        var connectionString = Helpers.fixMySqlConnectionString(Servers.MySqlDatabase(Servers.NewDatabaseName(database)));
        // as Program.Startup.cs does for Provider "MySql"
        Database db = database switch
        {
            "main" => new Database<dbMasterSchemaContext>(connectionString, typeof(dbMasterSchemaContext_MySql)),
            "logging" => new Database<dbLoggingSchemaContext>(connectionString, typeof(dbLoggingSchemaContext_MySql)),
            "metrics" => new Database<dbMetricsSchemaContext>(connectionString, typeof(dbMetricsSchemaContext_MySql)),
            _ => new Database<dbAppDataSchemaContext>(connectionString, typeof(dbAppDataSchemaContext_MySql)),
        };
        try
        {
            await db.Migrate();
            using var context = db.GetDB();
            Servers.AssertDatabaseMatchesModel(context);
        }
        finally
        {
            using var context = db.GetDB();
            await context.Database.EnsureDeletedAsync();
        }
    }

    [MySqlTheory]
    [InlineData("logging")]
    public async Task FirstMigration_RollsBackToEmpty(string database)
    {
        var db = new Database<dbLoggingSchemaContext>(Helpers.fixMySqlConnectionString(Servers.MySqlDatabase(Servers.NewDatabaseName(database))), typeof(dbLoggingSchemaContext_MySql));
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
