/*
 * Creates three identical join tables, AppFSMMachineTag27, 28 and 29, that link rows of
 * AppFSMMachines{n} to rows of AppFSMBucketTags{n} with the same suffix. Each table holds only the
 * two integer ids and has no surrogate key. Each table has a composite primary key and two
 * cascading foreign keys. The referenced tables must already exist when Up_9 runs, or the foreign
 * key creation fails.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_9(MigrationBuilder migrationBuilder)
        {
            // Neither column is nullable, so every row must name both a machine and a tag that
            // exist in the suffix-27 principal tables.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag27",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each machine-tag pair unique: a second row with
                    // FSMId 5 and TagId 3 is rejected, but FSMId 5 may still pair with TagId 4.
                    table.PrimaryKey("PK_AppFSMMachineTag27", x => new { x.FSMId, x.TagId });
                    // With cascade, deleting tag Id 3 from AppFSMBucketTags27 also removes every
                    // link row with TagId 3 rather than being blocked.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag27_AppFSMBucketTags27_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine from AppFSMMachines27 likewise removes all of its tag
                    // links, so a link row exists only while both ends exist.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag27_AppFSMMachines27_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as the suffix-27 table, but its keys point only at the suffix-28
            // principal tables, so links never cross suffixes.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag28",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag28", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag28_AppFSMBucketTags28_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag28_AppFSMMachines28_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Suffix-29 copy of the same layout; the three CreateTable calls do not depend on each
            // other, only on their own principal tables.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag29",
                columns: table => new
                {
                    FSMId = table.Column<int>(type: "int", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag29", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag29_AppFSMBucketTags29_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag29_AppFSMMachines29_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
