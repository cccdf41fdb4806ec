/*
 * Creates two SQL Server tables during this migration's upgrade step: one holding state values for
 * FSM machines and one linking machines to bucket tags. Both tables reference AppFSMMachines14,
 * and the link table also references AppFSMBucketTags14, so those tables must exist before this
 * runs. Up_166 is private, so it runs only when called from within this partial class.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_166(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates14",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is the Guid Id alone, so one machine can own many state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates14", x => x.Id);
                    // Deleting a machine row also deletes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates14_AppFSMMachines14_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag14",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows each machine and tag pair only once; inserting the
                    // pair (5, 9) a second time fails.
                    table.PrimaryKey("PK_AppFSMMachineTag14", x => new { x.FSMId, x.TagId });
                    // Deleting a tag removes every link that points to it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag14_AppFSMBucketTags14_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine likewise removes all of its tag links.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag14_AppFSMMachines14_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
