/*
 * Adds two tables to the SQL Server schema when this migration step runs: one holding state rows
 * for each machine and one linking machines to tags with optional data. Both tables reference
 * AppFSMMachines10 through FSMId, and the tag link also references AppFSMBucketTags10, so those
 * principal tables must already exist when Up_157 executes.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Base.Entities;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_157(MigrationBuilder migrationBuilder)
        {
            // Each state row has its own Guid key, so one machine can have many states; nothing
            // here makes StateId unique for a machine.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates10",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    StateId = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    StateData = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates10", x => x.Id);
                    // Cascade delete means removing a machine row also removes all of its state
                    // rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates10_AppFSMMachines10_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag10",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets each tag appear at most once for a machine: machine A
                    // with tag 5 is one row, and machine A with tag 6 is a separate row.
                    table.PrimaryKey("PK_AppFSMMachineTag10", x => new { x.FSMId, x.TagId });
                    // Both foreign keys cascade, so deleting either the tag or the machine removes
                    // the link row.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag10_AppFSMBucketTags10_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag10_AppFSMMachines10_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
