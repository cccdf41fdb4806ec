#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#pragma warning disable IDE0160, SA1122


namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
[DbContext(typeof(dbAppDataSchemaContext_MSSQL))]
[Migration("20240312115846_v0")]
public partial class DropAppDataTables : Migration
{
}
