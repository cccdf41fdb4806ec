using System.Net.Sockets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace Lighthouse.Providers.Tests;

/// <summary>
/// The PostgreSQL and MariaDB servers the tests use. Connection strings without a database come from
/// LH_TEST_POSTGRES / LH_TEST_MYSQL; the defaults are the local servers as .ci/run sets them up
/// (postgres/postgres on 127.0.0.1:5432, glow/glow on 127.0.0.1:3306). A test whose server does not
/// answer on its port is skipped, saying so.
/// </summary>
public static class Servers
{
    public static readonly string PostgreSql = Environment.GetEnvironmentVariable("LH_TEST_POSTGRES") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Password=postgres";
    public static readonly string MySql = Environment.GetEnvironmentVariable("LH_TEST_MYSQL") ?? "Server=127.0.0.1;Port=3306;Uid=glow;Pwd=glow";

    public static readonly bool PostgreSqlReachable = Answers(PostgreSql, "Host", 5432);
    public static readonly bool MySqlReachable = Answers(MySql, "Server", 3306);

    public static string SkipPostgreSql => PostgreSqlReachable ? null! : $"PostgreSQL is not reachable ({Describe(PostgreSql)}); start it (apt-get install postgresql; pg_ctlcluster 15 main start) or set LH_TEST_POSTGRES";
    public static string SkipMySql => MySqlReachable ? null! : $"MariaDB/MySQL is not reachable ({Describe(MySql)}); start it (apt-get install mariadb-server; mysqld_safe &) or set LH_TEST_MYSQL";

    /// <summary>A database name of its own for one test run.</summary>
    public static string NewDatabaseName(string context) => "lhtest_" + Guid.NewGuid().ToString("N")[..10] + "_" + context;

    public static string PostgreSqlDatabase(string database) => PostgreSql.TrimEnd(';') + ";Database=" + database;
    public static string MySqlDatabase(string database) => MySql.TrimEnd(';') + ";Database=" + database;

    /// <summary>
    /// The model and the migrated database agree: no migration of the context is left to apply, the
    /// last migration's snapshot matches the model (no pending model changes), and every entity's
    /// table answers a query.
    /// </summary>
    public static void AssertDatabaseMatchesModel(DbContext db)
    {
        var name = db.GetType().Name;
        Assert.NotEmpty(db.Database.GetMigrations());
        Assert.Equal(db.Database.GetMigrations(), db.Database.GetAppliedMigrations());
        Assert.False(db.Database.HasPendingModelChanges(), name + ": the model has changes no migration holds");
        var set = typeof(DbContext).GetMethods().First(m => m.Name == nameof(DbContext.Set) && m.GetParameters().Length == 0);
        foreach (var et in db.Model.GetEntityTypes().Where(t => !t.IsOwned() && !t.HasSharedClrType && t.GetTableName() != null))
        {
            var query = (IQueryable<object>)set.MakeGenericMethod(et.ClrType).Invoke(db, null)!;
            try { _ = query.Take(1).ToList(); }
            catch (Exception ex) { Assert.Fail($"{name}: table of {et.ShortName()} ({et.GetTableName()}): {(ex.InnerException ?? ex).Message}"); }
        }
    }

    static bool Answers(string connectionString, string hostKey, int defaultPort)
    {
        var parts = Parts(connectionString);
        var host = parts.GetValueOrDefault(hostKey.ToLowerInvariant()) ?? "127.0.0.1";
        var port = int.TryParse(parts.GetValueOrDefault("port"), out var p) ? p : defaultPort;
        try
        {
            using var client = new TcpClient();
            return client.ConnectAsync(host, port).Wait(TimeSpan.FromSeconds(2)) && client.Connected;
        }
        catch { return false; }
    }

    static string Describe(string connectionString)
    {
        var parts = Parts(connectionString);
        return string.Join(";", parts.Where(kv => !kv.Key.StartsWith("p")).Select(kv => kv.Key + "=" + kv.Value));
    }

    static Dictionary<string, string> Parts(string connectionString)
        => connectionString.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('=', 2))
                           .Where(kv => kv.Length == 2).ToDictionary(kv => kv[0].Trim().ToLowerInvariant(), kv => kv[1].Trim());
}

/// <summary>A fact that needs the PostgreSQL server (skipped with the reason when it isn't reachable).</summary>
public sealed class PostgreSqlFactAttribute : FactAttribute
{
    public PostgreSqlFactAttribute() { Skip = Servers.SkipPostgreSql; }
}

/// <summary>A theory that needs the MariaDB/MySQL server (skipped with the reason when it isn't reachable).</summary>
public sealed class MySqlTheoryAttribute : TheoryAttribute
{
    public MySqlTheoryAttribute() { Skip = Servers.SkipMySql; }
}
