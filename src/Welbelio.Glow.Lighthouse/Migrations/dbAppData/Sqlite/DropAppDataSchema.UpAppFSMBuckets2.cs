/*
 * Creates the AppFSMBuckets2 table for the SQLite schema, with an auto-incrementing integer key,
 * text columns for name, URL, path and config, and columns recording the outcome of the last
 * check. Being private, this helper runs only when called from within the partial migration class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_12(MigrationBuilder migrationBuilder)
        {
            // SQLite stores both bool and long values as INTEGER; LAST_CHECK_UTC is nullable so a
            // row can exist before any check, while ERROR_COUNT and the two flags must always hold
            // a value.
            migrationBuilder.CreateTable(
                name: "AppFSMBuckets2",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NAME = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    URL = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    PATH = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    CONFIG = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    LAST_CHECK_UTC = table.Column<long>(type: "INTEGER", nullable: true),
                    LAST_SERVER_REPLY = table.Column<string>(type: "TEXT", nullable: true),
                    LAST_ERROR = table.Column<string>(type: "TEXT", nullable: true),
                    ERROR_COUNT = table.Column<int>(type: "INTEGER", nullable: false),
                    LAST_SERVER_REPLY_IS_ERROR = table.Column<bool>(type: "INTEGER", nullable: false),
                    WAS_REACHABLE_ON_LAST_CHECK = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is Id alone, so rows with duplicate NAME or URL values are allowed.
                    table.PrimaryKey("PK_AppFSMBuckets2", x => x.Id);
                });
        }
    }
}
