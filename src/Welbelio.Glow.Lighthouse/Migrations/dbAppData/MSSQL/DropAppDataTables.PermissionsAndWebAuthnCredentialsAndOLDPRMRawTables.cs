/*
 * Builds three SQL Server tables when applied and drops them when reverted, as the upgrade and
 * downgrade halves of one step. Up_249 creates Permissions, then WebAuthnCredentials, then
 * OLDPRMRaw, and Down_249 removes them in an order that respects their foreign keys. OLDPRMRaw
 * points at Permissions through the Permissions unique GUID column, and WebAuthnCredentials points
 * at a Users table that must already exist when this step runs.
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
        private void Up_249(MigrationBuilder migrationBuilder)
        {
            // Permissions is created first because OLDPRMRaw's foreign key needs it. The identity
            // annotation "1, 1" means seed 1 and step 1, so the first row gets prmId 1 and the
            // next gets 2. The text and binary columns are stored as max types, while their
            // maxLength values (262144 characters and 16777216 bytes) are carried only as model
            // metadata.
            migrationBuilder.CreateTable(
                name: "Permissions",
                columns: table => new
                {
                    prmId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    prmUUID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    prmrlUsePoint = table.Column<int>(type: "int", nullable: false),
                    prmrlCreatePoint = table.Column<int>(type: "int", nullable: false),
                    prmrlDeletePoint = table.Column<bool>(type: "bit", nullable: false),
                    prmrlModifyPoint = table.Column<int>(type: "int", nullable: false),
                    prmrlCopyPoint = table.Column<int>(type: "int", nullable: false),
                    prmName = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    prmrlUseGlowFunctions = table.Column<int>(type: "int", nullable: false),
                    prmDescription = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    prmrlManagePermissions = table.Column<int>(type: "int", nullable: false),
                    prmPermissionsTreeData = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    prmrlPermissionsTreeData = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    prmExStorage1 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    prmExStorage2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    prmExStorage3 = table.Column<int>(type: "int", nullable: false),
                    prmrlExStorage4 = table.Column<long>(type: "bigint", nullable: false),
                    prmExStorage4 = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // prmId is the clustered key that the database fills in, so inserts must not
                    // supply it.
                    table.PrimaryKey("PK_Permissions", x => x.prmId);
                    // This unique constraint makes prmUUID an alternate key, which lets
                    // OLDPRMRaw's foreign key target the GUID instead of the numeric id. A
                    // duplicate GUID on insert fails.
                    table.UniqueConstraint("AK_Permissions_prmUUID", x => x.prmUUID);
                });

            // Each row links one credential ID and public key, both at most 512 bytes and both
            // required, to a user.
            migrationBuilder.CreateTable(
                name: "WebAuthnCredentials",
                columns: table => new
                {
                    wauId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    wauCredentialID = table.Column<byte[]>(type: "varbinary(512)", maxLength: 512, nullable: false),
                    wauUsrId = table.Column<long>(type: "bigint", nullable: false),
                    wauPublicKey = table.Column<byte[]>(type: "varbinary(512)", maxLength: 512, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_WebAuthnCredentials", x => x.wauId);
                    // This foreign key sets no delete behaviour here, so deleting a user who still
                    // has credential rows is refused by the database rather than cascading.
                    table.ForeignKey(
                        name: "FK_WebAuthnCredentials_Users_wauUsrId",
                        column: x => x.wauUsrId,
                        principalTable: "Users",
                        principalColumn: "usrId");
                    // The expression compares the column with itself. With the column non-nullable
                    // it is true for every row, so it rejects no insert or update.
                    table.CheckConstraint("CK_WebAuthnCredential_Editable", "[wauCredentialId]=[wauCredentialId]");
                    // This is the same self-comparison, applied to wauPublicKey.
                    table.CheckConstraint("CK_WebAuthnCredential_Editable_Private", "[wauPublicKey]=[wauPublicKey]");
                    // This is the same self-comparison, applied to wauUsrId.
                    table.CheckConstraint("CK_WebAuthnCredential_Editable_User", "[wauUsrId]=[wauUsrId]");
                });

            // OLDPRMRaw copies the Permissions column layout under a "pr" prefix, adds prrlStatus,
            // and leaves every column but prId and prUUID nullable. It declares no primary key,
            // and prId is not an identity column, so callers supply its values and duplicates are
            // allowed.
            migrationBuilder.CreateTable(
                name: "OLDPRMRaw",
                columns: table => new
                {
                    prId = table.Column<long>(type: "bigint", nullable: false),
                    prUUID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    prrlUsePoint = table.Column<int>(type: "int", nullable: true),
                    prrlCreatePoint = table.Column<int>(type: "int", nullable: true),
                    prrlDeletePoint = table.Column<bool>(type: "bit", nullable: true),
                    prrlModifyPoint = table.Column<int>(type: "int", nullable: true),
                    prrlCopyPoint = table.Column<int>(type: "int", nullable: true),
                    prrlStatus = table.Column<int>(type: "int", nullable: true),
                    prName = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    prrlUseGlowFunctions = table.Column<int>(type: "int", nullable: true),
                    prDescription = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    prrlManagePermissions = table.Column<int>(type: "int", nullable: true),
                    prPermissionsTreeData = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    prrlPermissionsTreeData = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    prExStorage1 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    prExStorage2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    prExStorage3 = table.Column<int>(type: "int", nullable: true),
                    prrlExStorage4 = table.Column<long>(type: "bigint", nullable: true),
                    prExStorage4 = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // Every prUUID must match an existing Permissions.prmUUID. Because of this,
                    // the Permissions row has to be inserted before the OLDPRMRaw row that refers
                    // to it.
                    table.ForeignKey(
                        name: "OLDPRM_Permissions",
                        column: x => x.prUUID,
                        principalTable: "Permissions",
                        principalColumn: "prmUUID");
                });
        }

        /// <inheritdoc />
        private void Down_249(MigrationBuilder migrationBuilder)
        {
            // OLDPRMRaw is dropped first because its foreign key would block dropping Permissions.
            migrationBuilder.DropTable(
                name: "OLDPRMRaw");

            // Once OLDPRMRaw is gone, nothing shown here references Permissions any longer.
            migrationBuilder.DropTable(
                name: "Permissions");

            // WebAuthnCredentials holds the referencing side of its foreign key to Users, so
            // dropping it does not depend on the Users table.
            migrationBuilder.DropTable(
                name: "WebAuthnCredentials");
        }
    }
}
