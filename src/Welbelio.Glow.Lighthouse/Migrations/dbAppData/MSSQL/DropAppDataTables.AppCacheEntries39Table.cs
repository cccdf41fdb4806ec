/*
 * Creates the AppCacheEntries39 table for SQL Server, with its primary key, a cascading foreign
 * key to AppCaches39 and five indexes, and removes it again in the reverse step. Up_52 builds the
 * table, then its indexes; Down_52 drops the table, which also removes the indexes and the foreign
 * key defined on it.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_52(MigrationBuilder migrationBuilder)
        {
            // The AppCaches39 table must already exist when this runs, since the foreign key below
            // references its Id column.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries39",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(4000)", maxLength: 4000, nullable: true),
                    ExpirationTime = table.Column<int>(type: "int", nullable: false),
                    AbsoluteTimeout = table.Column<int>(type: "int", nullable: false),
                    ExpirationTimeoutUTC = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    ValueBinary = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    OperationId = table.Column<long>(type: "bigint", nullable: true),
                    AccessFlags = table.Column<int>(type: "int", nullable: true),
                    CacheFlags = table.Column<int>(type: "int", nullable: true),
                    NextProcessTimestamp = table.Column<long>(type: "bigint", nullable: true),
                    LastElementAddedTimestamp = table.Column<long>(type: "bigint", nullable: true),
                    LastProcessorId = table.Column<long>(type: "bigint", nullable: false),
                    LastAccessedTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ExpirationTimeUTC = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // Id is an identity column seeded at 1 with step 1, so the first inserted row
                    // gets Id 1, the next gets Id 2.
                    table.PrimaryKey("PK_AppCacheEntries39", x => x.Id);
                    // Cascade delete means removing an AppCaches39 row also deletes every entry
                    // whose CacheId points to it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries39_AppCaches39_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Uniqueness holds only for rows that pass the filter. Two rows with CacheId 5 and Key
            // "a" conflict, but rows with a CacheId of 0, or a Key that fails the comparison
            // (including a null Key, since a comparison with NULL is not true), are left out of
            // the index and may repeat.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntries39_CacheId_Key",
                table: "AppCacheEntries39",
                columns: new[] { "CacheId", "Key" },
                unique: true,
                filter: "[CacheId] != 0 AND [Key] != ''");

            // Only rows with a positive ExpirationTimeoutUTC are indexed, so rows holding 0 add no
            // entries to this index.
            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntries39_ExpirationTimeout",
                table: "AppCacheEntries39",
                column: "ExpirationTimeoutUTC",
                filter: "[ExpirationTimeoutUTC] > 0");

            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntries39_LastAccessedTime",
                table: "AppCacheEntries39",
                column: "LastAccessedTime");

            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntries39_LastProcessorTimeout",
                table: "AppCacheEntries39",
                column: "NextProcessTimestamp");

            migrationBuilder.CreateIndex(
                name: "IX_AppCacheEntries39_OperationId",
                table: "AppCacheEntries39",
                column: "OperationId");
        }

        /// <inheritdoc />
        private void Down_52(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also discards its indexes and foreign key, so they need no
            // separate drop calls.
            migrationBuilder.DropTable(
                name: "AppCacheEntries39");
        }
    }
}
