/*
 * Creates three link tables in PostgreSQL, numbered 27, 28 and 29, each pairing a machine id with
 * a tag id so that one machine can carry many tags and one tag can mark many machines. The three
 * tables share one shape and differ only in their number. Each row's keys point into the machine
 * and bucket-tag tables that carry the same number. Those referenced tables must already exist
 * when Up runs, since every foreign key names them.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both keys are unsigned 64-bit values, and PostgreSQL has no unsigned bigint, so they
            // are stored as numeric(20,0), which is wide enough for the largest ulong,
            // 18446744073709551615, a 20-digit number.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag27",
                columns: table => new
                {
                    FSMId = table.Column<ulong>(type: "numeric(20,0)", nullable: false),
                    TagId = table.Column<ulong>(type: "numeric(20,0)", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key on (FSMId, TagId) rejects a second row for the same
                    // machine and tag, so a tag is attached to a given machine at most once.
                    table.PrimaryKey("PK_AppFSMMachineTag27", x => new { x.FSMId, x.TagId });
                    // Cascade means that deleting a row from AppFSMBucketTags27 also deletes every
                    // link row that refers to that tag.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag27_AppFSMBucketTags27_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // In the same way, deleting a machine from AppFSMMachines27 removes its tag
                    // links, so no link row outlives either side.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag27_AppFSMMachines27_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as table 27, with its keys pointing at the number-28 machine and
            // bucket-tag tables.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag28",
                columns: table => new
                {
                    FSMId = table.Column<ulong>(type: "numeric(20,0)", nullable: false),
                    TagId = table.Column<ulong>(type: "numeric(20,0)", nullable: false)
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

            // Same layout again for number 29, where every table, key and constraint name carries
            // the suffix 29.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag29",
                columns: table => new
                {
                    FSMId = table.Column<ulong>(type: "numeric(20,0)", nullable: false),
                    TagId = table.Column<ulong>(type: "numeric(20,0)", nullable: false)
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
