using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_108(MigrationBuilder migrationBuilder)
        {
            // Set the utf8mb4 default before creating any table, so that tables and columns
            // without their own character set inherit it.
            migrationBuilder.AlterDatabase()
                .Annotation("MySql:CharSet", "utf8mb4");

            // Inserts that leave out auBlocked, auOwnAccessLevel or ausecurityStampID get false,
            // "{}" and 0 from the database. auTokenKey is NOT NULL with no database default, so
            // every insert has to supply it. auOwnerID is a plain column with no foreign key.
            migrationBuilder.CreateTable(
                name: "aUsers",
                columns: table => new
                {
                    auUserID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    auUsername = table.Column<string>(type: "varchar(255)", unicode: false, maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    auPasswordHash = table.Column<string>(type: "char(64)", unicode: false, fixedLength: true, maxLength: 64, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    auTokenKey = table.Column<byte[]>(type: "longblob", nullable: false),
                    auTokenIdentifier = table.Column<Guid>(type: "char(36)", nullable: true),
                    auBlocked = table.Column<bool>(type: "tinyint(1)", nullable: false, defaultValue: false),
                    auBlockedDescription = table.Column<string>(type: "varchar(4096)", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    auSecurityMask = table.Column<string>(type: "varchar(4096)", maxLength: 4096, nullable: false, defaultValue: "")
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    auOwnAccessLevel = table.Column<string>(type: "varchar(4096)", maxLength: 4096, nullable: false, defaultValue: "{}")
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    auOwnerID = table.Column<long>(type: "bigint", nullable: true),
                    ausecurityStampID = table.Column<int>(type: "int", nullable: false, defaultValue: 0),
                    auRole = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key is the only index on this table. auUsername has no unique
                    // constraint, so the database accepts duplicate usernames.
                    table.PrimaryKey("PK_aUsers", x => x.auUserID);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "aUserFilters",
                columns: table => new
                {
                    auUserID = table.Column<long>(type: "bigint", nullable: false),
                    afName = table.Column<string>(type: "varchar(255)", maxLength: 255, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The key is auUserID alone, so each user can have at most one filter row.
                    // There is no foreign key to aUsers, so deleting a user leaves its filter row
                    // in place.
                    table.PrimaryKey("PK_aUserFilters", x => x.auUserID);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // CertificateGuid is the one column with ascii_general_ci, so GUID values compare
            // case-insensitively. ParentCertificateID is an int, not a key, and it is not linked
            // to CertificateID.
            migrationBuilder.CreateTable(
                name: "Certificates",
                columns: table => new
                {
                    CertificateID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    CertificateGuid = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    ParentCertificateID = table.Column<int>(type: "int", nullable: false),
                    CertificateDomainID = table.Column<int>(type: "int", nullable: false),
                    CertificateEnabled = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    CertificateTypeID = table.Column<int>(type: "int", nullable: false),
                    CertificateFormatID = table.Column<int>(type: "int", nullable: false),
                    SerialNumber = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CertificateStatus = table.Column<int>(type: "int", nullable: false),
                    CertificateStatusMessage = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    CertificateVersion = table.Column<int>(type: "int", nullable: false),
                    PEMCertificate = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    PEMCertificateChain = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    PEMCertificatePrivateKey = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    PEMFullChain = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    KeyTypeID = table.Column<int>(type: "int", nullable: false),
                    ValidSince = table.Column<long>(type: "bigint", nullable: false),
                    ValidUntil = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Only CertificateID is unique. Nothing in this table stops two rows from
                    // sharing a CertificateGuid.
                    table.PrimaryKey("PK_Certificates", x => x.CertificateID);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }

        /// <inheritdoc />
        private void Down_108(MigrationBuilder migrationBuilder)
        {
            // No foreign keys join these tables, so the drop order does not matter. Rolling back
            // deletes every stored user, filter and certificate, including the private keys.
            migrationBuilder.DropTable(
                name: "aUsers");

            migrationBuilder.DropTable(
                name: "aUserFilters");

            migrationBuilder.DropTable(
                name: "Certificates");
        }
    }
}
