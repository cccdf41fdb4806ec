using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_35(MigrationBuilder migrationBuilder)
        {
            // Id is a Guid stored as 36-character text in an ASCII collation. Only AccessedAt and
            // webUIVersionDetailsVersionTotalSecondsUpdatedAt may be NULL among the numeric
            // columns. Every other int and bigint column is NOT NULL with no default, so a row
            // inserted outside EF must supply each of them. The two longblob columns carry a
            // 16,777,216-byte (16 MiB) maximum length in the model, but longblob itself accepts
            // larger values, so the database does not reject a larger upload.
            migrationBuilder.CreateTable(
                name: "security",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    CreatedAt = table.Column<long>(type: "bigint", nullable: false),
                    AutomaticDeletionHours = table.Column<int>(type: "int", nullable: false),
                    MaximumSessionDurationDays = table.Column<int>(type: "int", nullable: false),
                    MinimumInactiveTime = table.Column<int>(type: "int", nullable: false),
                    PasswordExpirationDays = table.Column<int>(type: "int", nullable: false),
                    UpdatedAt = table.Column<long>(type: "bigint", nullable: false),
                    localization = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    newWebUIFiles = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    passwordChangeCount = table.Column<int>(type: "int", nullable: false),
                    webUIFiles = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    webUIFilesUpdatedAt = table.Column<long>(type: "bigint", nullable: false),
                    webUIFilesFileCount = table.Column<int>(type: "int", nullable: false),
                    webUIFilesGroup = table.Column<int>(type: "int", nullable: false),
                    webUIFilesTotalSize = table.Column<int>(type: "int", nullable: false),
                    webUIFilesVersionId = table.Column<int>(type: "int", nullable: false),
                    webUIFilesVersionSubMajor = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    webUILocalizationsVersionId = table.Column<int>(type: "int", nullable: false),
                    webUILocalizationsVersionSubMajor = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    webUIMinimumApiRequirement = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    webUIVersion = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    webUIVersionDetails = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    webUIVersionDetailsSubMajor = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    webUIVersionDetailsUrl = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    webUIVersionDetailsUrlUpdatedAt = table.Column<long>(type: "bigint", nullable: false),
                    webUIVersionDetailsVersionTotalSecondsUpdatedAt = table.Column<long>(type: "bigint", nullable: true),
                    webUIVersionDetailsVersionUpdatedAt = table.Column<long>(type: "bigint", nullable: false),
                    webUIVersionDetailsVersionUrlUpdatedAt = table.Column<long>(type: "bigint", nullable: false),
                    webUIVersionDetailsVersionUrlVersionTotalSecondsUpdatedAt = table.Column<long>(type: "bigint", nullable: false),
                    AccessedAt = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the only key on this table. Nothing here stops the table
                    // from holding several rows.
                    table.PrimaryKey("PK_security", x => x.Id);
                });

            // AccessedAt is nullable, so rows with no access time are also kept in this index.
            migrationBuilder.CreateIndex(
                name: "IX_security_AccessedAt",
                table: "security",
                column: "AccessedAt");

            // Each index covers a single column and is named IX_security_<column>. A later
            // migration must use these names to drop or change them.
            migrationBuilder.CreateIndex(
                name: "IX_security_CreatedAt",
                table: "security",
                column: "CreatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_security_UpdatedAt",
                table: "security",
                column: "UpdatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_security_webUIFilesUpdatedAt",
                table: "security",
                column: "webUIFilesUpdatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_security_webUIFilesVersionId",
                table: "security",
                column: "webUIFilesVersionId");

            migrationBuilder.CreateIndex(
                name: "IX_security_webUILocalizationsVersionId",
                table: "security",
                column: "webUILocalizationsVersionId");

            migrationBuilder.CreateIndex(
                name: "IX_security_webUIVersionDetailsUrlUpdatedAt",
                table: "security",
                column: "webUIVersionDetailsUrlUpdatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_security_webUIVersionDetailsVersionTotalSecondsUpdatedAt",
                table: "security",
                column: "webUIVersionDetailsVersionTotalSecondsUpdatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_security_webUIVersionDetailsVersionUpdatedAt",
                table: "security",
                column: "webUIVersionDetailsVersionUpdatedAt");

            migrationBuilder.CreateIndex(
                name: "IX_security_webUIVersionDetailsVersionUrlUpdatedAt",
                table: "security",
                column: "webUIVersionDetailsVersionUrlUpdatedAt");

            // The full index name would exceed the 64-character identifier limit set in the model,
            // so it is cut short and ends in "~". Later migrations that drop or rename this index
            // must use the shortened name exactly as written here.
            migrationBuilder.CreateIndex(
                name: "IX_security_webUIVersionDetailsVersionUrlVersionTotalSecondsUpd~",
                table: "security",
                column: "webUIVersionDetailsVersionUrlVersionTotalSecondsUpdatedAt");
        }
    }
}
