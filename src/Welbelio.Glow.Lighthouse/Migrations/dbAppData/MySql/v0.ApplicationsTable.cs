using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <summary>
    /// The attribute ties this migration to the MySQL context. The timestamp at the start of the id
    /// sets its place in the order migrations are applied.
    /// </summary>
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_102(MigrationBuilder migrationBuilder)
        {
            // Guids are stored in their 36-character text form with an ASCII case-insensitive
            // collation, so comparisons ignore letter case. ID is filled by AUTO_INCREMENT.
            migrationBuilder.CreateTable(
                name: "Applications",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    App_UUID = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    Crt_App = table.Column<int>(type: "int", nullable: false),
                    Upd_App = table.Column<int>(type: "int", nullable: false),
                    Enabled = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    Op_ID = table.Column<int>(type: "int", nullable: false),
                    Rqc_ID = table.Column<int>(type: "int", nullable: false),
                    Signature = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CertificateId = table.Column<int>(type: "int", nullable: false),
                    ComputeP = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    ExternalCertificateProviderId = table.Column<int>(type: "int", nullable: false),
                    Xcs_UUID = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Xsg_SignatureXSD = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    Xsg_Signature = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    Xsg_PublicKey = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    StorageCompressionId = table.Column<int>(type: "int", nullable: false),
                    CertificateRequestId = table.Column<long>(type: "bigint", nullable: false),
                    ApplicationTemplateId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Applications", x => x.ID);
                });

            // MySQL uses a composite index only from its leftmost column onward, so this one
            // serves queries that filter on CertificateRequestId first. The later columns narrow
            // the match only in the order listed.
            migrationBuilder.CreateIndex(
                name: "IX_Applications_EnabledRestrictedApps",
                table: "Applications",
                columns: new[] { "CertificateRequestId", "Enabled", "Rqc_ID", "Op_ID", "Upd_App", "App_UUID" });

            migrationBuilder.CreateIndex(
                name: "IX_Applications_StorageID1",
                table: "Applications",
                columns: new[] { "Op_ID", "StorageCompressionId" });

            // This index and the one above both begin with Op_ID, and neither enforces uniqueness.
            migrationBuilder.CreateIndex(
                name: "IX_Applications_Version",
                table: "Applications",
                columns: new[] { "Op_ID", "Upd_App" });
        }

        /// <inheritdoc />
        private void Down_102(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes and every stored row.
            migrationBuilder.DropTable(
                name: "Applications");
        }
    }
}
