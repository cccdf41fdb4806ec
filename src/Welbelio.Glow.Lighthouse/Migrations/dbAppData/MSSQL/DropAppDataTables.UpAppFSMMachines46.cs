/*
 * Creates the SQL Server table AppFSMMachines46 for machine records, each optionally tied to a row
 * of AppFSMBuckets46. Up_240 is private, so it runs only when another member of this partial
 * migration class calls it. Because of the foreign key it declares, AppFSMBuckets46 must already
 * exist when it runs.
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
        private void Up_240(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column starting at 1 and stepping by 1, so the database assigns it
            // on insert. Tag is NOT NULL with no default, so every insert must supply it. The four
            // script and installer-reference columns are NOT NULL but default to an empty string,
            // so inserts that omit them still succeed. The remaining text, date, binary and bit
            // columns accept null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines46",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    BucketId = table.Column<int>(type: "int", nullable: true),
                    Tag = table.Column<string>(type: "nvarchar(4000)", nullable: false),
                    LocalAddress = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    GlowUniqueIdentifier = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    AutoSearchGroupId = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    LastOperatingState = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    LastOperatingStateUpdate = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LastSeen = table.Column<DateTime>(type: "datetime2", nullable: true),
                    RestartFrequency = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    LastRestart = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LastStart = table.Column<DateTime>(type: "datetime2", nullable: true),
                    InstallationScript = table.Column<string>(type: "nvarchar(4000)", nullable: false, defaultValue: ""),
                    UpdateScript = table.Column<string>(type: "nvarchar(4000)", nullable: false, defaultValue: ""),
                    UnInstallationScript = table.Column<string>(type: "nvarchar(4000)", nullable: false, defaultValue: ""),
                    FSMInstallerFileReference = table.Column<string>(type: "nvarchar(4000)", nullable: false, defaultValue: ""),
                    ExecuteGlowMachinePath = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    FSMWorkingDirectory = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    WorkingDirectory = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    GlowMachineUniqueIdentifier = table.Column<byte[]>(type: "varbinary(max)", nullable: true),
                    GlowUpdateMethod = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    MachineGroup = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    InstanceGroup = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    GeoLocation = table.Column<string>(type: "nvarchar(4000)", nullable: true),
                    AcceptUpdates = table.Column<bool>(type: "bit", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is on the generated Id alone, so the other columns, Tag
                    // included, may repeat across rows.
                    table.PrimaryKey("PK_AppFSMMachines46", x => x.Id);
                    // BucketId is nullable, so a machine row may have no bucket. A non-null value
                    // must match an existing AppFSMBuckets46.Id. With Cascade, deleting a bucket
                    // also deletes every machine row that points to it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines46_AppFSMBuckets46_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
