/*
 * Defines the PostgreSQL form of part of the initial schema by creating two tables that hang off
 * the machine table: one of named states and one of tag values. Both use foreign keys with
 * cascading delete, so AppFSMMachines12 and AppFSMBucketTags12 must already exist when this runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
    /// <inheritdoc />
    private void Up_v0_PostgreSQL(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            name: "AppFSMMachineStates12",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "uuid", nullable: false),
                FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                StateName = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false)
            },
            constraints: table =>
            {
                // The key is Id alone, so a machine may have many states, and nothing here stops
                // two rows with the same StateName for one machine.
                table.PrimaryKey("PK_AppFSMMachineStates12", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates12_AppFSMMachines12_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Joins machines to tags and stores a nullable text value for each pair.
        migrationBuilder.CreateTable(
            name: "AppFSMMachineTag12",
            columns: table => new
            {
                FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                TagId = table.Column<long>(type: "bigint", nullable: false),
                Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                // The composite key allows one value per machine and tag, e.g. (machine A, tag 7)
                // can appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag12", x => new { x.FSMId, x.TagId });
                // Deleting a tag removes its values from every machine.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag12_AppFSMBucketTags12_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine removes all its tag values.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag12_AppFSMMachines12_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
