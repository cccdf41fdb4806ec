/*
 * Creates, on PostgreSQL through Entity Framework Core, three link tables: one pairing AppJobs49
 * rows with AppJobQueueTags49 rows, and two pairing FSM machine rows with bucket tag rows for sets
 * 25 and 26. Each table holds only two non-null columns, a bigint owner id and an integer tag id,
 * both referencing the Id column of a parent table. The parent tables must already exist when Up
 * runs, because each foreign key is created together with its table.
 */
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    /// <inheritdoc />
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A row here means that job JobId carries tag TagId.
            migrationBuilder.CreateTable(
                name: "AppJobTag49",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key keeps each job-tag pair unique, so attaching the same tag
                    // to job 7 a second time fails on insert.
                    table.PrimaryKey("PK_AppJobTag49", x => new { x.JobId, x.TagId });
                    // Cascade delete removes these link rows when their tag is deleted and leaves
                    // the job itself in place.
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobQueueTags49_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job likewise removes all of its tag links, so no link row can
                    // outlive either parent.
                    table.ForeignKey(
                        name: "FK_AppJobTag49_AppJobs49_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as AppJobTag49, keyed by FSMId instead of JobId, for set 25.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag25",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // A machine can hold a given tag only once.
                    table.PrimaryKey("PK_AppFSMMachineTag25", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag25_AppFSMBucketTags25_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag25_AppFSMMachines25_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same as the set 25 table, but its foreign keys point only at set 26 parents, so each
            // table links ids from a single set.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag26",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag26", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag26_AppFSMBucketTags26_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As with the other tables, deleting either parent cascades to its link rows
                    // here.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag26_AppFSMMachines26_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
