/*
 * Creates two tables that hang off AppFSMMachines19: a state table holding an optional text value
 * per machine, and a join table linking machines to rows of AppFSMBucketTags19. It then indexes
 * their foreign-key columns. Both referenced tables must already exist when this runs, and
 * deleting a machine or tag cascades to the rows here.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
    private void Up_176(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates19",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is a separate Guid Id, so FSMId is kept unique by the index below
                    // instead.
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
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key lets each machine-tag pair appear at most once.
                    table.PrimaryKey("PK_AppFSMMachineTag19", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag19_AppFSMBucketTags19_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag19_AppFSMMachines19_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Because this index is unique, each machine has at most one state row; inserting a
            // second row with FSMId 5 is rejected.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachineStates19_FSMId",
                table: "AppFSMMachineStates19",
                column: "FSMId",
                unique: true);

            // The composite key starts with FSMId, so it does not serve lookups or cascade deletes
            // by TagId alone; this index covers that.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachineTag19_TagId",
                table: "AppFSMMachineTag19",
                column: "TagId");
        }
    }
}
