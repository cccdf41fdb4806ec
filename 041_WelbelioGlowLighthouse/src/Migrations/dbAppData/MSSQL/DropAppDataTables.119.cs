using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <summary>
/// EF Core tracks applied migrations by this id, so renaming it reapplies the migration.
/// </summary>
[DbContext(typeof(dbAppDataSchemaContext_MSSQL))]
[Migration("20240312115846_v0")]
public class DropAppDataTables : Migration
{
    /// <summary>
    /// Applying this migration runs no schema operations.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
    }
}
