/*
 * Creates the SQLite table AppCacheEntries24 as one private step of the partial DropAppDataSchema
 * migration. Each row is a cache entry tied to a row of AppCaches24 through CacheId, and a foreign
 * key deletes entries together with their cache.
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
        private void Up_38(MigrationBuilder migrationBuilder)
        {
            // SQLite does not enforce the declared maxLength values, so they only record the
            // model's limits. The DateTime columns are stored as TEXT. The nullable expiration,
            // size and Ttl columns may stay empty.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries24",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CacheId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    VarbinaryLength1 = table.Column<int>(type: "INTEGER", nullable: false),
                    VarbinaryLength2 = table.Column<int>(type: "INTEGER", nullable: false),
                    CacheKeyId = table.Column<long>(type: "INTEGER", nullable: false),
                    ValueInGzip = table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    ValueInBytes = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    ExpirationDate = table.Column<long>(type: "INTEGER", nullable: true),
                    Size = table.Column<int>(type: "INTEGER", nullable: true),
                    VarbinaryLength3 = table.Column<int>(type: "INTEGER", nullable: true),
                    Ttl = table.Column<long>(type: "INTEGER", nullable: true),
                    ExpirationDateSol = table.Column<long>(type: "INTEGER", nullable: true),
                    VarbinaryPosition1 = table.Column<long>(type: "INTEGER", nullable: false),
                    dtCreated = table.Column<DateTime>(type: "TEXT", nullable: false),
                    dtAccessed = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // With Sqlite:Autoincrement on Id, SQLite does not reuse the ids of deleted
                    // rows.
                    table.PrimaryKey("PK_AppCacheEntries24", x => x.Id);
                    // When foreign keys are enforced, each entry's CacheId must match an existing
                    // AppCaches24 Id. Cascade means deleting a cache row also deletes all of its
                    // entries, so no entries are left pointing at a missing cache.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries24_AppCaches24_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
