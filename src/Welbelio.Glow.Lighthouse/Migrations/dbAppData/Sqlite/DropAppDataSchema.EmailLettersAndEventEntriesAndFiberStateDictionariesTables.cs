using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1861

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_138(MigrationBuilder migrationBuilder)
        {
            // Each Id carries the Sqlite:Autoincrement annotation, so SQLite creates it as INTEGER
            // PRIMARY KEY AUTOINCREMENT. An id is never handed out again, even after the row
            // holding the highest id is deleted.
            migrationBuilder.CreateTable(
                name: "EmailLetters",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    TimeStampUTC = table.Column<DateTimeOffset>(type: "INTEGER", nullable: false),
                    __RowLastUpdatedByNode = table.Column<int>(type: "INTEGER", nullable: false),
                    status = table.Column<int>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EmailLetters", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "EventEntries",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AgentChainLinkClientId = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ClientId1 = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientId2 = table.Column<int>(type: "INTEGER", nullable: true),
                    ClientId3 = table.Column<int>(type: "INTEGER", nullable: true),
                    TimeStampUTC = table.Column<DateTimeOffset>(type: "INTEGER", nullable: false),
                    __RowLastUpdatedByNode = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_EventEntries", x => x.Id);
                });

            // SQLite does not enforce maxLength on TEXT or BLOB columns. The limits of 262144
            // characters (256 × 1024) and 16777216 bytes (16 × 1024 × 1024) exist only in the EF
            // model. Both BLOB columns are NOT NULL, so a row with no binary payload must store an
            // empty array instead of null.
            migrationBuilder.CreateTable(
                name: "FiberStateDictionaries",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    key_text = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false),
                    key_id = table.Column<int>(type: "INTEGER", nullable: true),
                    value_text = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    value_json = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: false),
                    assembly_qualified_name = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    var_int_1 = table.Column<int>(type: "INTEGER", nullable: true),
                    var_int_2 = table.Column<int>(type: "INTEGER", nullable: true),
                    var_int8_1 = table.Column<long>(type: "INTEGER", nullable: true),
                    var_int8_2 = table.Column<long>(type: "INTEGER", nullable: true),
                    var_binary_1 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    var_binary_2 = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: false),
                    __RowCreateDate = table.Column<long>(type: "INTEGER", nullable: false),
                    __RowUpdateDate = table.Column<int>(type: "INTEGER", nullable: true),
                    __RowState = table.Column<int>(type: "INTEGER", nullable: false),
                    __RowLastUpdatedByNode = table.Column<int>(type: "INTEGER", nullable: false),
                    __RowUpdateCount = table.Column<int>(type: "INTEGER", nullable: false),
                    tbFiberGlowEvents_Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FiberStateDictionaries", x => x.Id);
                });
        }

        /// <inheritdoc />
        private void Down_138(MigrationBuilder migrationBuilder)
        {
            // None of the three tables declares a foreign key to another, so the drops may run in
            // any order. Dropping a table also deletes every row stored in it.
            migrationBuilder.DropTable(
                name: "EmailLetters");

            migrationBuilder.DropTable(
                name: "EventEntries");

            migrationBuilder.DropTable(
                name: "FiberStateDictionaries");
        }
    }
}
