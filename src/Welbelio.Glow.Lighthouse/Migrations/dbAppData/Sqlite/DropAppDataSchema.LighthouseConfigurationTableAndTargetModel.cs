/*
 * Defines one step of a SQLite schema migration as private helpers of a partial migration class.
 * Up_82 creates the LighthouseConfiguration table, Down_82 removes it, and BuildTargetModel_82
 * adds an annotation to the target model. The Up and Down helpers are inverses, so running Up_82
 * and then Down_82 leaves the schema as it was before.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_82(MigrationBuilder migrationBuilder)
        {
            // Both int and long properties map to the SQLite INTEGER type, and Guid and string
            // both map to TEXT, so the CLR type chosen for each column only affects how EF Core
            // reads and writes it. SQLite does not enforce the maxLength values, so they only
            // describe the model. The non-nullable columns have no defaults, so every insert must
            // supply them. The nullable ones are SessionSignature, the two private-key blobs, the
            // WebUI strings, WebUI_ThemeExpandDrawer and WebUI_Logo_IsVisible. The constraints
            // block is empty, so the table gets no primary key and InstallationUID is not unique
            // here.
            migrationBuilder.CreateTable(
                name: "LighthouseConfiguration",
                columns: table => new
                {
                    InstallationUID = table.Column<Guid>(type: "TEXT", nullable: false),
                    GraylogServerHttpGelf = table.Column<long>(type: "INTEGER", nullable: false),
                    NetworkHTTPConfiguration_Port = table.Column<int>(type: "INTEGER", nullable: false),
                    NetworkHTTPConfiguration_UseAuthentication = table.Column<int>(type: "INTEGER", nullable: false),
                    NetworkHTTPConfiguration_UseHTTPSecureTransfer = table.Column<int>(type: "INTEGER", nullable: false),
                    NetworkHTTPConfiguration_UseRateLimiter = table.Column<int>(type: "INTEGER", nullable: false),
                    NetworkSPChannelConfiguration_Port = table.Column<long>(type: "INTEGER", nullable: false),
                    SessionSignature = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    SPChannelEncryptionCertificate_PrivateKeyBinary = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    SPChannelEncryptionCertificate_Source = table.Column<int>(type: "INTEGER", nullable: false),
                    SPChannelObfuscationCertificate_PrivateKeyBinary = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    SPChannelObfuscationCertificate_Source = table.Column<long>(type: "INTEGER", nullable: false),
                    WebUI_ContactAdmin_type = table.Column<int>(type: "INTEGER", nullable: false),
                    WebUI_FooterIcon_type = table.Column<int>(type: "INTEGER", nullable: false),
                    WebUI_LogoIcon_type = table.Column<int>(type: "INTEGER", nullable: false),
                    WebUI_Logo_type = table.Column<int>(type: "INTEGER", nullable: false),
                    WebUI_HeaderImage = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    WebUI_Logo_AsCircle = table.Column<int>(type: "INTEGER", nullable: false),
                    WebUI_ContactAdmin_EMail = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    WebUI_ContactAdmin_Hyperlink = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    WebUI_Description = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    WebUI_Keywords = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    WebUI_PageFooter = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    WebUI_PageTitle = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    WebUI_ThemeBrightDarkMode = table.Column<long>(type: "INTEGER", nullable: false),
                    WebUI_ThemeExpandDrawer = table.Column<long>(type: "INTEGER", nullable: true),
                    WebUI_ThemeIsDarkMode = table.Column<long>(type: "INTEGER", nullable: false),
                    WebUI_ThemeIsRightToLeft = table.Column<long>(type: "INTEGER", nullable: false),
                    WebUI_ThemeIsVisible = table.Column<long>(type: "INTEGER", nullable: false),
                    WebUI_Logo_IsVisible = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                });
        }

        /// <inheritdoc />
        private void Down_82(MigrationBuilder migrationBuilder)
        {
            // Dropping the whole table discards every stored row, including the certificate key
            // blobs, so rolling back loses that configuration data.
            migrationBuilder.DropTable(
                name: "LighthouseConfiguration");
        }

        /// <inheritdoc />
        private void BuildTargetModel_82(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.2");
#pragma warning restore 612, 618
        }
    }
}
