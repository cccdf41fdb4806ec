#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#pragma warning disable IDE0160, SA1122


namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
}
