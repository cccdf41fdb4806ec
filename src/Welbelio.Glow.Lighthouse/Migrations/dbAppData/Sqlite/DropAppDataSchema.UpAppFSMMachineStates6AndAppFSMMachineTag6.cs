/*
 * Creates two SQLite tables that depend on rows in AppFSMMachines6, inside a private step of the
 * partial DropAppDataSchema migration. AppFSMMachineStates6 holds many state rows per machine, and
 * AppFSMMachineTag6 pairs a machine with an AppFSMBucketTags6 row and an optional text Value.
 * Every foreign key uses cascade delete, so removing a referenced machine or tag also removes its
 * dependent rows here.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_225(MigrationBuilder migrationBuilder)
        {
            // Guid columns are stored as TEXT, and the long and int columns as INTEGER, matching
            // how SQLite stores these types. Only the Parent and Evaluation columns allow null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates6",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", maxLength: 64, nullable: false),
                    dbSert_Created = table.Column<long>(type: "INTEGER", nullable: false),
                    dbSert_Updated = table.Column<long>(type: "INTEGER", nullable: false),
                    PluginId = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    State = table.Column<int>(type: "INTEGER", nullable: false),
                    Priority = table.Column<double>(type: "REAL", nullable: false),
                    ParentState = table.Column<int>(type: "INTEGER", nullable: true),
                    EvaluationPath = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    EvaluationResult = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    EvaluationModulo0 = table.Column<int>(type: "INTEGER", nullable: true),
                    EvaluationModulo1 = table.Column<int>(type: "INTEGER", nullable: true),
                    Priority_Step = table.Column<int>(type: "INTEGER", nullable: false),
                    EvaluationTag = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    FSMId = table.Column<Guid>(type: "TEXT", maxLength: 64, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates6", x => x.Id);
                    // Each state row must name an existing AppFSMMachines6.Id in FSMId. Deleting
                    // that machine removes all of its states, so no state row outlives its
                    // machine.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates6_AppFSMMachines6_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This is a link table with no surrogate key. A row exists only while both its machine
            // and its tag exist.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag6",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
                    TagId = table.Column<long>(type: "INTEGER", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is built from FSMId and TagId together, so each machine can hold at
                    // most one Value per tag. A second insert of the same pair fails.
                    table.PrimaryKey("PK_AppFSMMachineTag6", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag6_AppFSMBucketTags6_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Because both keys cascade, deleting either the machine or the bucket tag
                    // removes the link row.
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
