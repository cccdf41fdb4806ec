/*
 * Creates two SQLite tables through EF Core's MigrationBuilder: one holds state rows for machines
 * in AppFSMMachines47, and the other holds tag values per machine and tag from AppFSMBucketTags47.
 * Both tables need those principal tables to exist already, because every foreign key points at
 * them. Deleting a machine or a tag removes the dependent rows by cascade.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_214(MigrationBuilder migrationBuilder)
        {
            // Guids are stored as TEXT and long numbers as INTEGER, following SQLite's type
            // affinities. State is nullable and declared with a maximum length of 16384.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates47",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    nState = table.Column<long>(type: "INTEGER", nullable: false),
                    State = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // Id alone is the key, so one machine can own many state rows.
                    table.PrimaryKey("PK_AppFSMMachineStates47", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates47_AppFSMMachines47_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag47",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one value for each machine and tag pair, so
                    // inserting the same pair twice fails.
                    table.PrimaryKey("PK_AppFSMMachineTag47", x => new { x.FSMId, x.TagId });
                    // Cascade here means that deleting a bucket tag also deletes every machine's
                    // value for it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag47_AppFSMBucketTags47_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag47_AppFSMMachines47_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
