/*
 * Creates two SQLite tables for finite-state-machine data: one for state records (current and
 * previous state, optional error) and one that attaches tag values to a machine. Both tables
 * reference AppFSMMachines5, and the tag table also references AppFSMBucketTags5, so those tables
 * must already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_222(MigrationBuilder migrationBuilder)
        {
			// Guid and DateTime values are stored as TEXT and numeric values as INTEGER, because
			// SQLite has no dedicated types for them.
			migrationBuilder.CreateTable(
				name: "AppFSMMachineStates5",
				columns: table => new
				{
					Id = table.Column<Guid>(type: "TEXT", nullable: false),
					LastStateChange = table.Column<DateTime>(type: "TEXT", nullable: false),
					CurrentState = table.Column<long>(type: "INTEGER", nullable: false),
					CurrentStateName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
					PreviousState = table.Column<long>(type: "INTEGER", nullable: false),
					PreviousStateName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false),
					StateError = table.Column<int>(type: "INTEGER", nullable: true),
					StateErrorTimestamp = table.Column<DateTime>(type: "TEXT", nullable: true),
					FSMId = table.Column<Guid>(type: "TEXT", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppFSMMachineStates5", x => x.Id);
					// Deleting a machine row also deletes all of its state rows.
					table.ForeignKey(
						name: "FK_AppFSMMachineStates5_AppFSMMachines5_FSMId",
						column: x => x.FSMId,
						principalTable: "AppFSMMachines5",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);

				});
			migrationBuilder.CreateTable(
				name: "AppFSMMachineTag5",
				columns: table => new
				{
					FSMId = table.Column<Guid>(type: "TEXT", nullable: false),
					TagId = table.Column<long>(type: "INTEGER", nullable: false),
					Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
				},
				constraints: table =>
				{
					// The composite key allows one value per tag per machine, so inserting a
					// second row with the same FSMId and TagId fails.
					table.PrimaryKey("PK_AppFSMMachineTag5", x => new { x.FSMId, x.TagId });
					// Deleting a bucket tag removes that tag's value from every machine.
					table.ForeignKey(
						name: "FK_AppFSMMachineTag5_AppFSMBucketTags5_TagId",
						column: x => x.TagId,
						principalTable: "AppFSMBucketTags5",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					// Deleting a machine also removes all of its tag rows.
					table.ForeignKey(
						name: "FK_AppFSMMachineTag5_AppFSMMachines5_FSMId",
						column: x => x.FSMId,
						principalTable: "AppFSMMachines5",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});
		}
    }
}
