/*
 * Defines one step of an Entity Framework Core migration for SQLite: the private Up_150 method
 * creates the AppId table through the MigrationBuilder it is given. The builder only records the
 * operation, and the table is created when the migration runs.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_150(MigrationBuilder migrationBuilder)
        {
            // Guid columns are stored as TEXT and bool columns as INTEGER 0 or 1. SQLite keeps the
            // maxLength values in the schema but does not enforce lengths on TEXT or BLOB. The
            // Autoincrement annotation emits AUTOINCREMENT, so ids of deleted rows are never
            // reused.
            migrationBuilder.CreateTable(name: "AppId", columns: table => new
            {
                id = table.Column<long>(type: "INTEGER", nullable: false)
                    .Annotation("Sqlite:Autoincrement", true),
                optm = table.Column<Guid>(type: "TEXT", nullable: false),
                oid = table.Column<int>(type: "INTEGER", nullable: false),
                tid = table.Column<int>(type: "INTEGER", nullable: false),
                mgd = table.Column<bool>(type: "INTEGER", nullable: false),
                cluid = table.Column<int>(type: "INTEGER", nullable: false),
                srvid = table.Column<int>(type: "INTEGER", nullable: false),
                aid = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                pid = table.Column<int>(type: "INTEGER", nullable: false),
                hosts = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                ipp = table.Column<int>(type: "INTEGER", nullable: false),
                instnc = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                defs = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                acs = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                mtr = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                cmng = table.Column<int>(type: "INTEGER", nullable: false),
                rscn = table.Column<long>(type: "INTEGER", nullable: false),
                trlaps = table.Column<long>(type: "INTEGER", nullable: false)
            }, constraints: table =>
            {
                // A single-column INTEGER primary key makes id an alias of the SQLite rowid.
                table.PrimaryKey("PK_AppId", x => x.id);
            });
        }
    }
}
