/*
 * Creates two SQL Server tables that hang off the machines table AppFSMMachines34: one for machine
 * states and one linking machines to bucket tags with an optional text value. Both tables
 * reference AppFSMMachines34 through foreign keys, and the tag table also references
 * AppFSMBucketTags34, so those principal tables must already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_210(MigrationBuilder migrationBuilder)
        {
            // The Id column carries no identity annotation, so inserts must supply their own state
            // Id values.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates34",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false),
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates34", x => x.Id);
                    // Cascade means deleting a machine row also removes all of its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates34_AppFSMMachines34_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag34",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                },
                constraints: table =>
                {
                    // The composite key allows one row per machine and tag, so the pair (machine
                    // G, tag 5) can be stored only once.
                    table.PrimaryKey("PK_AppFSMMachineTag34", x => new { x.FSMId, x.TagId });
                    // Deleting a bucket tag removes every machine's value for that tag.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag34_AppFSMBucketTags34_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With both keys set to cascade, a tag row is removed when either its machine
                    // or its tag is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag34_AppFSMMachines34_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
