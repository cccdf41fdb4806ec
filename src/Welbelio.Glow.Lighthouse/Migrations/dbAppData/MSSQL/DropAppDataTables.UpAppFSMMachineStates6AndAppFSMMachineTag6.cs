/*
 * Creates two SQL Server tables for AppFSM machine data as one private step of the
 * DropAppDataTables migration: a per-machine states table and a machine-to-tag link table that
 * holds an optional value for each tag. Both tables reference AppFSMMachines6, and the link table
 * also references AppFSMBucketTags6, so those principal tables must already exist when this step
 * runs.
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
        private void Up_251(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates6",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    nev = table.Column<long>(type: "bigint", nullable: false),
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    InitialStates = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    // Rows are keyed by their own Guid rather than by FSMId, so one machine can
                    // own any number of state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates6", x => x.Id);
                    // Deleting a machine row in AppFSMMachines6 also deletes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates6_AppFSMMachines6_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag6",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each tag at most once per machine, so inserting a
                    // second row for the same FSMId and TagId pair fails with a key violation.
                    table.PrimaryKey("PK_AppFSMMachineTag6", x => new { x.FSMId, x.TagId });
                    // With cascade set on both foreign keys, deleting either the tag or the
                    // machine removes the link row.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag6_AppFSMBucketTags6_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag6_AppFSMMachines6_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
