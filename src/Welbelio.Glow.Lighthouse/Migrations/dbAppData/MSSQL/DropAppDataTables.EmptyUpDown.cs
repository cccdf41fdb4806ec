/*
 * Gives migration step 119 of DropAppDataTables empty Up and Down bodies, so this step changes no
 * schema when applied or reverted.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    private void Up_119(MigrationBuilder migrationBuilder)
    {
    }

    private void Down_119(MigrationBuilder migrationBuilder)
    {
    }
}
