/*
 * Adds the AppCacheEntries3 table to a SQLite database as one step of an Entity Framework Core
 * migration. It declares the table's columns, an auto-incrementing primary key and a foreign key
 * to AppCaches3, and writes no rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_42(MigrationBuilder migrationBuilder)
        {
            // SQLite stores the long and int columns as INTEGER and the DateTime columns as TEXT.
            // It does not enforce the maxLength values on TEXT or BLOB columns. The nullable
            // columns let an entry exist without cell data or a cache link.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries3",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AppCacheRef = table.Column<long>(type: "INTEGER", nullable: false),
                    RemoteArgs = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    ActorTypeId = table.Column<int>(type: "INTEGER", nullable: false),
                    ActorRef = table.Column<int>(type: "INTEGER", nullable: false),
                    IntervalId = table.Column<long>(type: "INTEGER", nullable: false),
                    CellId = table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    CellData = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    CellTypeRef = table.Column<long>(type: "INTEGER", nullable: true),
                    CacheId = table.Column<int>(type: "INTEGER", nullable: true),
                    CacheIndex = table.Column<int>(type: "INTEGER", nullable: true),
                    LastUse = table.Column<long>(type: "INTEGER", nullable: true),
                    LastUpdate = table.Column<long>(type: "INTEGER", nullable: true),
                    FirstInstant = table.Column<long>(type: "INTEGER", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LastAccessTimestamp = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // With the Sqlite:Autoincrement annotation on Id, SQLite assigns
                    // ever-increasing keys and does not reuse the ids of deleted rows.
                    table.PrimaryKey("PK_AppCacheEntries3", x => x.Id);
                    // Deleting a row in AppCaches3 also deletes every entry whose CacheId points
                    // to it. Entries with a null CacheId have no parent and are never touched by
                    // that cascade.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries3_AppCaches3_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches3",
                        principalColumn: "Id",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
