/*
 * Creates the SQLite table AppFSMMachines49 as one step of the DropAppDataSchema migration. Each
 * row belongs to a bucket row in AppFSMBuckets49 through BucketId, and the table stores several
 * device-package strings and lists of type names.
 */
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_217(MigrationBuilder migrationBuilder)
        {
            // Id uses SQLite AUTOINCREMENT, so a deleted row's id is not handed out again. The
            // four List<string> columns are mapped to TEXT and declared non-nullable, unlike the
            // plain string columns, so every inserted row must give a value for each of them.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines49",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BucketId = table.Column<long>(type: "INTEGER", nullable: false),
                    Guid = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    DevicePackage_EntryAssembly = table.Column<string>(type: "TEXT", nullable: true),
                    DevicePackage_DevicesDirectory = table.Column<string>(type: "TEXT", nullable: true),
                    DevicePackage_DevicesNamespace = table.Column<string>(type: "TEXT", nullable: true),
                    DevicePackage_DevicesAssemblies = table.Column<List<string>>(type: "TEXT", nullable: false),
                    DevicePackage_ConvertersDirectory = table.Column<string>(type: "TEXT", nullable: true),
                    DevicePackage_ConvertersNamespace = table.Column<string>(type: "TEXT", nullable: true),
                    DevicePackage_ConvertersAssemblies = table.Column<List<string>>(type: "TEXT", nullable: false),
                    FiberTypes = table.Column<List<string>>(type: "TEXT", nullable: false),
                    PhotonTypes = table.Column<List<string>>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key name follows the PK_<table> pattern so later migrations can
                    // refer to it.
                    table.PrimaryKey("PK_AppFSMMachines49", x => x.Id);
                    // Cascade means that deleting a bucket row also deletes all machine rows whose
                    // BucketId points to it, provided SQLite foreign-key enforcement is turned on
                    // for the connection.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines49_AppFSMBuckets49_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
