/*
 * Queues, for an Entity Framework Core migration on PostgreSQL, the creation of two tables tied to
 * the AppFSMMachines9 table: a state table and a machine-to-tag link table. Each static helper
 * adds one CreateTable operation to the builder it is given. Both tables declare foreign keys, so
 * AppFSMMachines9 and AppFSMBucketTags9 have to be created earlier in the same builder or already
 * exist.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

#pragma warning disable CA1062 // Validate arguments of public methods

public partial class InitialSchema : Migration
{
    /// <summary>
    /// Each state row has a Guid key and belongs to exactly one machine through the non-null FSMId;
    /// FunctionName is optional and capped at 16384 characters.
    /// </summary>
    private static void CreateMachineStatesTable12(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            name: "AppFSMMachineStates9",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "uuid", nullable: false),
                FSMId = table.Column<long>(type: "bigint", nullable: false),
                FunctionName = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppFSMMachineStates9", x => x.Id);
                // Cascade means deleting a machine also deletes all of its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates9_AppFSMMachines9_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }

    private static void CreateMachineTagTable9(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            name: "AppFSMMachineTag9",
            columns: table => new
            {
                FSMId = table.Column<long>(type: "bigint", nullable: false),
                TagId = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // The composite key lets a machine carry many tags, but never the same tag twice.
                table.PrimaryKey("PK_AppFSMMachineTag9", x => new { x.FSMId, x.TagId });
                // Deleting a tag or a machine removes only the link rows, not the row on the other
                // side.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag9_AppFSMBucketTags9_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag9_AppFSMMachines9_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
#pragma warning restore CA1062 // Validate arguments of public methods
