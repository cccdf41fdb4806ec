/*
 * Creates two PostgreSQL tables tied to rows of AppFSMMachines34 through FSMId: one holding named,
 * tagged states with creation and edit stamps, and one holding an optional text value per machine
 * and tag. The tables it references (AppFSMMachines34 and AppFSMBucketTags34) must already exist
 * when Up_211 runs. Down_211 drops both new tables and leaves the referenced ones in place.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;

using Welbelio.Glow.Lighthouse.AppDataDatabase;

using System;

public partial class InitialSchema : Migration
{
    /// <inheritdoc />
    private void Up_211(MigrationBuilder migrationBuilder)
    {
        // Name and Tag are required, with at most 16384 characters each. Timestamps are stored as
        // bigint, and the correlation ids may be null.
        migrationBuilder.CreateTable(
            name: "AppFSMMachineStates34",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "uuid", nullable: false),
                CreatedByCorrelationId = table.Column<Guid>(type: "uuid", nullable: true),
                CreatedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                EditedByCorrelationId = table.Column<Guid>(type: "uuid", nullable: true),
                EditedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                Name = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                Tag = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppFSMMachineStates34", x => x.Id);
                // Deleting a machine deletes all of its state rows.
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
                FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                TagId = table.Column<long>(type: "bigint", nullable: false),
                Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                // The composite key allows one row per machine and tag pair, so inserting a second
                // row for the same FSMId and TagId fails. Value itself may be null.
                table.PrimaryKey("PK_AppFSMMachineTag34", x => new { x.FSMId, x.TagId });
                // Removing a tag from AppFSMBucketTags34 removes every machine value that uses it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag34_AppFSMBucketTags34_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine also deletes its tag values.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag34_AppFSMMachines34_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }

    /// <inheritdoc />
    private void Down_211(MigrationBuilder migrationBuilder)
    {
        // Neither new table references the other, so the two drops can run in either order.
        migrationBuilder.DropTable(
            name: "AppFSMMachineStates34");

        migrationBuilder.DropTable(
            name: "AppFSMMachineTag34");
    }

};
