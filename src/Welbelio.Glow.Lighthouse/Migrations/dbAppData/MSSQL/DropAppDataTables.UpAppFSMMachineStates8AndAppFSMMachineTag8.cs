/*
 * Helpers on the partial DropAppDataTables migration that build two SQL Server tables through the
 * MigrationBuilder they are passed: a per-machine state table and a machine-to-tag link table.
 * Both tables hold foreign keys to AppFSMMachines8, and the link table also references
 * AppFSMBucketTags8. Those referenced tables must already exist when these helpers run, or
 * creating the constraints fails.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable SA1114 // Parameter list must follow declaration
#pragma warning disable SA1117 // Argument list should all be on the same line or each on a different line
#pragma warning disable CS8981

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// FSMId is not unique here, so one machine can own several state rows, each told apart by
        /// its Guid Id.
        /// </summary>
        private void CreateMachineStatesTable(MigrationBuilder mb)
        {
            // The column type is given as nvarchar(max), so the 16384 maxLength does not cap what
            // the column stores.
            mb.CreateTable(
                name: "AppFSMMachineStates8",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    StateDersializable = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates8", x => x.Id);
                    // Cascade delete: removing a row from AppFSMMachines8 also removes every state
                    // row whose FSMId matches it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates8_AppFSMMachines8_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        private void CreateMachineTagTable(MigrationBuilder mb)
        {
            mb.CreateTable(
                name: "AppFSMMachineTag8",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine and tag pair appear once, so inserting
                    // the same pair again fails.
                    table.PrimaryKey("PK_AppFSMMachineTag8", x => new { x.FSMId, x.TagId });
                    // Deleting either the tag or the machine cascades to their link rows, so no
                    // link outlives its ends.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag8_AppFSMBucketTags8_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag8_AppFSMMachines8_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
#pragma warning restore SA1114 // Parameter list must follow declaration
#pragma warning restore SA1117 // Argument list should all be on the same line or each on a different line
#pragma warning restore CS8981
