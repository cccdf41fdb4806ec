/*
 * Creates three SQLite tables, one for app caches, one for the key/value tags attached to each
 * cache and one for app installation records, then adds their indexes. The tag table points at the
 * cache table through a cascading foreign key, so the cache table has to be created first. The
 * indexes come last because each one needs its table to exist already.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Adds operations to the supplied builder in the order written, so the order below is the
        /// order in which the schema changes take place.
        /// </summary>
        private void Up_50(MigrationBuilder migrationBuilder)
        {
            // The Autoincrement annotation makes SQLite never reuse an Id, even after rows are
            // deleted. The text columns stay plain TEXT, so SQLite itself does not reject strings
            // longer than the 16384 maxLength.
            migrationBuilder.CreateTable(
                name: "AppCaches42",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AppId = table.Column<long>(type: "INTEGER", nullable: false),
                    CacheUsageType = table.Column<int>(type: "INTEGER", nullable: false),
                    ManifestUri = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
                    InternalLocation = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key here; uniqueness of ManifestUri and InternalLocation
                    // comes from the separate indexes created at the end.
                    table.PrimaryKey("PK_AppCaches42", x => x.Id);
                });

            // Key and Value are both nullable, so a tag row may carry nothing but its CacheId.
            migrationBuilder.CreateTable(
                name: "AppCacheTags42",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CacheId = table.Column<long>(type: "INTEGER", nullable: false),
                    Key = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags42", x => x.Id);
                    // When the connection enforces foreign keys, deleting a cache row also deletes
                    // its tag rows, and a tag whose CacheId matches no cache row is rejected.
                    table.ForeignKey(
                        name: "FK_AppCacheTags42_AppCaches42_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The progress, size and byte-count columns are nullable, but both install times are
            // not, so every row must supply a start and an end time; those DateTime values are
            // stored as TEXT.
            migrationBuilder.CreateTable(
                name: "AppInstallations42",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    AppId = table.Column<long>(type: "INTEGER", nullable: false),
                    ManifestLocation = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    UserId = table.Column<int>(type: "INTEGER", nullable: false),
                    AppState = table.Column<int>(type: "INTEGER", nullable: false),
                    StateFlags = table.Column<long>(type: "INTEGER", nullable: false),
                    AppInstallDir = table.Column<string>(type: "TEXT", maxLength: 16777216, nullable: true),
                    BaseSpaceOnDisk = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    SizeOnDisk = table.Column<long>(type: "INTEGER", nullable: true),
                    DownloadProgress = table.Column<int>(type: "INTEGER", nullable: true),
                    StagingProgress = table.Column<int>(type: "INTEGER", nullable: true),
                    BytesDownloaded = table.Column<long>(type: "INTEGER", nullable: true),
                    BytesToDownload = table.Column<long>(type: "INTEGER", nullable: true),
                    GameId = table.Column<long>(type: "INTEGER", nullable: false),
                    InstallStartTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    InstallEndTime = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppInstallations42", x => x.Id);
                });

            // Each of these two indexes is unique on one column alone. Two caches may not share an
            // InternalLocation, and separately may not share a ManifestUri, even when the other
            // column differs.
            migrationBuilder.CreateIndex(
                name: "Unique_AppCaches42.InternalLocation",
                table: "AppCaches42",
                column: "InternalLocation",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "Unique_AppCaches42.ManifestUri",
                table: "AppCaches42",
                column: "ManifestUri",
                unique: true);

            // The AppId and GameId indexes each cover one column alone, so each value may appear
            // in only one installation row across the whole table; UserId values may repeat.
            migrationBuilder.CreateIndex(
                name: "Unique_AppInstallations42.AppId",
                table: "AppInstallations42",
                column: "AppId",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "Unique_AppInstallations42.GameId",
                table: "AppInstallations42",
                column: "GameId",
                unique: true);

            // Not unique, so many installation rows may share a UserId; the index only speeds
            // lookups by that column.
            migrationBuilder.CreateIndex(
                name: "Unique_AppInstallations42.UserId",
                table: "AppInstallations42",
                column: "UserId",
                unique: false);
        }
    }
}
