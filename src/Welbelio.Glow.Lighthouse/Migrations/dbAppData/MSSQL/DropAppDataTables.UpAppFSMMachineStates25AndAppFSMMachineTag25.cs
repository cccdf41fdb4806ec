/*
 * Creates two SQL Server tables in an Entity Framework Core migration: one holding states that
 * belong to rows of AppFSMMachines25, and one linking those machines to rows of
 * AppFSMBucketTags25. Every foreign key cascades deletes from its parent row, so both parent
 * tables must already exist when these statements run.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// Only creates tables and their keys; no rows are inserted here.
        /// </summary>
        private void Up_190(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates25",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // Id alone identifies a state, so one machine may own any number of states.
                    table.PrimaryKey("PK_AppFSMMachineStates25", x => x.Id);
                    // Deleting a machine row also deletes every state row whose FSMId points at
                    // it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates25_AppFSMMachines25_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag25",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets a machine carry each tag at most once; inserting the
                    // same FSMId and TagId pair a second time fails.
                    table.PrimaryKey("PK_AppFSMMachineTag25", x => new { x.FSMId, x.TagId });
                    // Removing a tag removes its link rows, and the next key does the same when a
                    // machine is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag25_AppFSMBucketTags25_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag25_AppFSMMachines25_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
