/*
 * Creates two SQL Server tables that depend on AppFSMMachines42: one holding named states per
 * machine, and one holding optional tag values per machine. Both foreign keys to the machine table
 * cascade, so deleting a machine removes its rows here. AppFSMMachines42 and AppFSMBucketTags42
 * must already exist when Up_233 runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    /// <inheritdoc />
    private void Up_233(MigrationBuilder migrationBuilder)
    {
        // Id alone is the key, so a machine can hold any number of state rows, including repeated
        // StateName values.
        migrationBuilder.CreateTable(
            name: "AppFSMMachineStates42",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                DateCreated = table.Column<long>(type: "bigint", nullable: false),
                FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                StateName = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppFSMMachineStates42", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates42_AppFSMMachines42_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        migrationBuilder.CreateTable(
            name: "AppFSMMachineTag42",
            columns: table => new
            {
                FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                TagId = table.Column<long>(type: "bigint", nullable: false),
                Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                // The composite key allows at most one Value per tag on each machine, so a second
                // row with the same FSMId and TagId pair is rejected.
                table.PrimaryKey("PK_AppFSMMachineTag42", x => new { x.FSMId, x.TagId });
                // Deleting a bucket tag also removes every machine's value for that tag.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag42_AppFSMBucketTags42_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag42_AppFSMMachines42_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
