/*
 * Creates three link tables, numbered 36 to 38, as a private step of a partial migration class,
 * each tying a row of the same-numbered AppFSMMachines table to a row of the same-numbered
 * AppFSMBucketTags table. The three tables share one column layout, key and delete rule and differ
 * only in their numeric suffix. Each set's two parent tables must already exist when this step
 * runs, because SQL Server checks foreign key targets when the constraint is created.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;
/// <inheritdoc />
public partial class DropAppDataTables2 : Migration {
    /// <inheritdoc />
    private void Up_19(MigrationBuilder migrationBuilder) {
        // All three columns are required GUIDs, so a link row cannot leave either side empty.
        migrationBuilder.CreateTable(
            name: "AppFSMMachineTag36",
            columns: table => new {
                Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                TagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
            },
            constraints: table => {
                // The key is the (FSMId, TagId) pair rather than Id, so a second insert of the
                // same machine and tag fails, while Id itself carries no uniqueness of its own
                // here.
                table.PrimaryKey("PK_AppFSMMachineTag36", x => new { x.FSMId, x.TagId });
                // With cascade, deleting bucket tag T from AppFSMBucketTags36 also removes every
                // AppFSMMachineTag36 row whose TagId is T.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag36_AppFSMBucketTags36_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // A second cascade path from the machine side: deleting machine M removes all of
                // M's tag links, so a link never outlives either parent.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag36_AppFSMMachines36_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same shape as the table above, but bound only to the set-37 parent tables.
        migrationBuilder.CreateTable(
            name: "AppFSMMachineTag37",
            columns: table => new {
                Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                TagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
            },
            constraints: table => {
                table.PrimaryKey("PK_AppFSMMachineTag37", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag37_AppFSMBucketTags37_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag37_AppFSMMachines37_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same shape again for set 38, with keys and cascades that reach only the set-38 parents.
        migrationBuilder.CreateTable(
            name: "AppFSMMachineTag38",
            columns: table => new {
                Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                TagId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
            },
            constraints: table => {
                table.PrimaryKey("PK_AppFSMMachineTag38", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag38_AppFSMBucketTags38_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Constraint names embed the table suffix, so each set keeps its own names within
                // the database.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag38_AppFSMMachines38_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
