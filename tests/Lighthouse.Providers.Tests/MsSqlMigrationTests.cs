using Welbelio;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Lighthouse.Providers.Tests;

/// <summary>
/// Lighthouse's appdata database on SQL Server, checked without a server: the MSSQL migrations
/// hold the model of the Database object Program.Startup.cs builds for Provider "MSSQL".
/// </summary>
public class MsSqlMigrationTests
{
    [Fact]
    public void AppData_MigrationsHoldTheModel()
    {
        var db = new Database<dbAppDataSchemaContext>("Server=127.0.0.1;Database=" + Servers.NewDatabaseName("appdata"), typeof(dbAppDataSchemaContext_MSSQL));
        using var context = db.GetDB();
        Assert.NotEmpty(context.Database.GetMigrations());
        Assert.False(context.Database.HasPendingModelChanges(), "dbAppDataSchemaContext_MSSQL: the model has changes no migration holds");
    }
}
