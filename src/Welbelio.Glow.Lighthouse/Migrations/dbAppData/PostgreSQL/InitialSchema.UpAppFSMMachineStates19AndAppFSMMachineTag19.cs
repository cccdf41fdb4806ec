/*
 * Creates two PostgreSQL tables: state rows that each belong to an FSM machine, and a join table
 * linking machines to bucket tags with an optional text state. Both tables reference
 * AppFSMMachines19 with cascading deletes, so deleting a machine also removes its state rows and
 * tag links. The join table also cascades from AppFSMBucketTags19. Every referenced table must
 * already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// Performs only table creation, with no data changes, so its order relative to the other
        /// Up_ steps matters only for the foreign keys.
        /// </summary>
        private void Up_170(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates19",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates19", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates19_AppFSMMachines19_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag19",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    State = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key on FSMId and TagId lets a machine carry each tag at most
                    // once. A second row for the same pair fails.
                    table.PrimaryKey("PK_AppFSMMachineTag19", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag19_AppFSMBucketTags19_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Because this table cascades from both parents, a link row disappears when
                    // either its tag or its machine is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag19_AppFSMMachines19_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
