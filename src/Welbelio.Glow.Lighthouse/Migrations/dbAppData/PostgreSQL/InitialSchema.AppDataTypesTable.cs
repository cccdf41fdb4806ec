/*
 * Creates the PostgreSQL table "AppData_Types" in Up_239 and removes it again in Down_239, as one
 * piece of the partial InitialSchema migration. The two methods are private, so they run only when
 * other members of this class call them. Whatever Up_239 adds, Down_239 must undo, so a column or
 * constraint added here needs no separate drop as long as the whole table is dropped.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_239(MigrationBuilder migrationBuilder)
        {
            // Each column pairs a CLR type with an explicit PostgreSQL store type, and string
            // lengths appear twice: maxLength 4096 matches character varying(4096) for MODULE.
            // TYPE_TREE maps long[] to a native bigint[] array column. CACHE_MATERIALIZATION_DATE
            // is the only timestamp column and uses timestamp with time zone.
            migrationBuilder.CreateTable(
                name: "AppData_Types",
                columns: table => new
                {
                    UUID = table.Column<Guid>(type: "uuid", nullable: false),
                    DB_APPDATA_VERSION = table.Column<long>(type: "bigint", nullable: false),
                    DB_APPDATA_REVISION = table.Column<int>(type: "integer", nullable: false),
                    DB_APPDATA_INCREASE = table.Column<int>(type: "integer", nullable: false),
                    LAST_MODIFICATION_DATE = table.Column<int>(type: "integer", nullable: false),
                    MODULE = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    DB_INSERT_TIME = table.Column<long>(type: "bigint", nullable: false),
                    DB_UPDATE_TIME = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    DB_DELETE_TIME = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    TYPE_NAME = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    DB_REVISION = table.Column<int>(type: "integer", nullable: false),
                    DB_REVISION_TIME = table.Column<long>(type: "bigint", nullable: true),
                    DB_VERSION = table.Column<long>(type: "bigint", nullable: true),
                    TYPE_TREE = table.Column<long[]>(type: "bigint[]", nullable: true),
                    OWNER = table.Column<bool>(type: "boolean", nullable: false),
                    TYPE_CREATED = table.Column<bool>(type: "boolean", nullable: false),
                    CREATED_BY = table.Column<long>(type: "bigint", nullable: false),
                    TYPE_DESCRIPTION = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    TYPE_SERIALIZED = table.Column<long>(type: "bigint", nullable: false),
                    TYPE_ARRAY = table.Column<long>(type: "bigint", nullable: true),
                    TYPE_PRIVATE_COUNTER = table.Column<long>(type: "bigint", nullable: false),
                    TYPE_COUNTER = table.Column<long>(type: "bigint", nullable: false),
                    TYPE_ID = table.Column<long>(type: "bigint", nullable: false),
                    CACHE_MATERIALIZATION_DATE = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers UUID alone, so the database rejects a second row with the
                    // same UUID. This works because UUID is declared non-nullable above.
                    table.PrimaryKey("PK_AppData_Types", x => x.UUID);
                });
        }

        /// <inheritdoc />
        private void Down_239(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every row with it, along with PK_AppData_Types, so this
            // fully reverses Up_239.
            migrationBuilder.DropTable(
                name: "AppData_Types");
        }
    }
}
