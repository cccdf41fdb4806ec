#pragma warning disable CA1861

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_138(MigrationBuilder migrationBuilder)
        {
            // Value is nullable and capped at 16384 characters, so PostgreSQL rejects longer
            // strings on insert or update.
            migrationBuilder.CreateTable(
                name: "AppJobTag27",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each tag at most once per job, so inserting a
                    // second row with the same JobId and TagId fails.
                    table.PrimaryKey("PK_AppJobTag27", x => new { x.JobId, x.TagId });
                    // Deleting a row from AppJobQueueTags27 deletes every AppJobTag27 row that
                    // refers to it.
                    table.ForeignKey(
                        name: "FK_AppJobTag27_AppJobQueueTags27_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs27 deletes all of its tag values, so nothing is
                    // left pointing at a missing job.
                    table.ForeignKey(
                        name: "FK_AppJobTag27_AppJobs27_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The same columns and rules as AppJobTag27, but its keys point only at AppJobs28 and
            // AppJobQueueTags28.
            migrationBuilder.CreateTable(
                name: "AppJobTag28",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The same uniqueness rule holds per table, so one pair of job and tag can
                    // still appear in several numbered tables.
                    table.PrimaryKey("PK_AppJobTag28", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag28_AppJobQueueTags28_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag28_AppJobs28_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The last table of the set follows the same pattern, with its keys pointing at
            // AppJobs29 and AppJobQueueTags29.
            migrationBuilder.CreateTable(
                name: "AppJobTag29",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag29", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag29_AppJobQueueTags29_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // As with the other tables, deleting a job in AppJobs29 cascades to its rows
                    // here.
                    table.ForeignKey(
                        name: "FK_AppJobTag29_AppJobs29_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
