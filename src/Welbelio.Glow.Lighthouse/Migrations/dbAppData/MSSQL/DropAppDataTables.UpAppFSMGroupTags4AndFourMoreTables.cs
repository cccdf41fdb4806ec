/*
 * Widens the Value column of three FSM tag tables to nvarchar(MAX), then creates two tables tied
 * to AppFSMMachines4: one storing state text per machine and a join table pairing machines with
 * tags. The new foreign keys reference AppFSMMachines4 and AppFSMBucketTags4, so both tables must
 * already exist when this step runs.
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
        private void Up_225(MigrationBuilder migrationBuilder)
        {
            // The store type becomes nvarchar(MAX) while maxLength stays 16384, so the migration
            // metadata still records the 16384 limit; nullability is unchanged, so existing null
            // values stay valid.
            migrationBuilder.AlterColumn<string>(
                name: "Value",
                table: "AppFSMGroupTags4",
                type: "nvarchar(MAX)",
                maxLength: 16384,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(16384)",
                oldMaxLength: 16384,
                oldNullable: true);

            // Same widening, applied to the bucket tag table.
            migrationBuilder.AlterColumn<string>(
                name: "Value",
                table: "AppFSMBucketTags4",
                type: "nvarchar(MAX)",
                maxLength: 16384,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(16384)",
                oldMaxLength: 16384,
                oldNullable: true);

            // Third tag table to receive the same change.
            migrationBuilder.AlterColumn<string>(
                name: "Value",
                table: "AppFSMMachineTags4",
                type: "nvarchar(MAX)",
                maxLength: 16384,
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(16384)",
                oldMaxLength: 16384,
                oldNullable: true);

            // Rows are keyed by a Guid rather than by FSMId, so one machine may own any number of
            // state rows.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates4",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    State = table.Column<string>(type: "nvarchar(MAX)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates4", x => x.Id);
                    // Deleting an AppFSMMachines4 row also deletes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates4_AppFSMMachines4_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag4",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key admits each machine-tag pair once; inserting (FSMId 5,
                    // TagId 9) a second time fails.
                    table.PrimaryKey("PK_AppFSMMachineTag4", x => new { x.FSMId, x.TagId });
                    // TagId references AppFSMBucketTags4 by Id; deleting such a tag removes its
                    // link rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag4_AppFSMBucketTags4_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine likewise removes its link rows, so no pair outlives
                    // either side.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag4_AppFSMMachines4_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
