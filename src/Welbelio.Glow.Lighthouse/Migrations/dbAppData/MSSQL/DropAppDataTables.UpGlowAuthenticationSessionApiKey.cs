/*
 * Creates the SQL Server table that holds API-key authentication sessions, as one private step of
 * the partial DropAppDataTables migration class. Rows are keyed by a Guid and link to four other
 * tables through non-nullable integer foreign keys. The Additional, Gelly, GlowVFS and Starlight
 * tables must already exist when this step runs, or creating the foreign keys fails.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_106(MigrationBuilder migrationBuilder)
        {
            // Timestamps are stored as bigint rather than a date type. Only
            // LastConnectionTimestamp and CurrentConnections, among the numeric columns, may be
            // null. Where the explicit type is nvarchar(max) or varbinary(max), that type sets the
            // database column, so the maxLength values (for example 16777216 on cert and key) do
            // not limit what SQL Server stores.
            migrationBuilder.CreateTable(
                name: "GlowAuthenticationSession_ApiKey",
                columns: table => new
                {
                    UniqueId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    id = table.Column<long>(type: "bigint", nullable: false),
                    Master = table.Column<int>(type: "int", nullable: false),
                    Authorizer = table.Column<int>(type: "int", nullable: false),
                    ReportAuthorizer = table.Column<int>(type: "int", nullable: false),
                    HologramManager = table.Column<int>(type: "int", nullable: false),
                    MByte_read = table.Column<long>(type: "bigint", nullable: false),
                    log = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    cert = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    user_Id = table.Column<int>(type: "int", nullable: false),
                    key = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    ExpirationTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    GellyPubliclyVisibleStorageReferenceId = table.Column<int>(type: "int", nullable: false),
                    StarlightId = table.Column<int>(type: "int", nullable: false),
                    GlowVFSReferenceId = table.Column<int>(type: "int", nullable: false),
                    AdditionalEmailId = table.Column<int>(type: "int", nullable: false),
                    sign = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    category = table.Column<int>(type: "int", nullable: false),
                    Welbelio_Services_Common_CategoryRights = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    ProductsInIDRange = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    ShortProductDescription_EN_UK = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    ShortProductDescription_EL_GR = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Name = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    authorized = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    LastActivationTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    LastConnectionTimestamp = table.Column<long>(type: "bigint", nullable: true),
                    LastDeactivationTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    LastNextHopTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    LastMinuteCurrentConnections = table.Column<long>(type: "bigint", nullable: false),
                    CurrentConnections = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The key is UniqueId, not the bigint id column. This step puts no unique
                    // constraint on id, so two rows may share an id value.
                    table.PrimaryKey("PK_GlowAuthenticationSession_ApiKey", x => x.UniqueId);
                    // No onDelete is given, so EF Core uses NoAction. Deleting an Additional row
                    // that is still referenced from this table is refused. Because
                    // AdditionalEmailId is non-nullable, every session row must point at an
                    // existing Additional.id.
                    table.ForeignKey(
                        name: "FK_GlowAuthenticationSession_ApiKey_Additional_Id",
                        column: x => x.AdditionalEmailId,
                        principalTable: "Additional",
                        principalColumn: "id");
                    // The Gelly reference follows the same rules. A row cannot be inserted unless
                    // GellyPubliclyVisibleStorageReferenceId matches an existing Gelly.id, and a
                    // referenced Gelly row cannot be deleted.
                    table.ForeignKey(
                        name: "FK_GlowAuthenticationSession_ApiKey_Gelly_Id",
                        column: x => x.GellyPubliclyVisibleStorageReferenceId,
                        principalTable: "Gelly",
                        principalColumn: "id");
                    // GlowVFSReferenceId is also required and restricting. Rows in GlowVFS must be
                    // created before any session that points at them, and can be removed only
                    // after those sessions are gone.
                    table.ForeignKey(
                        name: "FK_GlowAuthenticationSession_ApiKey_GlowVFS_Id",
                        column: x => x.GlowVFSReferenceId,
                        principalTable: "GlowVFS",
                        principalColumn: "id");
                    // StarlightId is the last required reference. Tearing down this schema means
                    // dropping this table, or this constraint, before Starlight.
                    table.ForeignKey(
                        name: "FK_GlowAuthenticationSession_ApiKey_Starlight_Id",
                        column: x => x.StarlightId,
                        principalTable: "Starlight",
                        principalColumn: "id");
                });
        }
    }
}
