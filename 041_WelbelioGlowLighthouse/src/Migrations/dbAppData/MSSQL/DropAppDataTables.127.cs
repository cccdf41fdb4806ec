#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Welbelio.Glow.Lighthouse.AppDataDatabase.dbAppDataSchemaContext_MSSQL))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20240312115846_v0")]
    public partial class DropAppDataTables : Migration
    {
    }
}
