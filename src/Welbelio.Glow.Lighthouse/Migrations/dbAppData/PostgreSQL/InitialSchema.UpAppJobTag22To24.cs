/*
 * Creates three PostgreSQL tables, AppJobTag22, AppJobTag23 and AppJobTag24, as one step of the
 * InitialSchema migration. Each table attaches an optional text value to a pair of one job and one
 * tag. The job and the tag come from the tables with the same number. The AppJobs and
 * AppJobQueueTags tables with matching numbers must already exist when Up_136 runs, because
 * PostgreSQL rejects a foreign key to a table that is not there.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_136(MigrationBuilder migrationBuilder)
        {
            // Value is nullable and capped at 16384 characters, so PostgreSQL rejects longer
            // strings instead of cutting them short.
            migrationBuilder.CreateTable(
                name: "AppJobTag22",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key (JobId, TagId) allows one row per job and tag, so
                    // inserting the same pair again fails with a unique violation instead of
                    // adding a second value.
                    table.PrimaryKey("PK_AppJobTag22", x => new { x.JobId, x.TagId });
                    // Deleting a tag from AppJobQueueTags22 also deletes every AppJobTag22 row
                    // that uses it.
                    table.ForeignKey(
                        name: "FK_AppJobTag22_AppJobQueueTags22_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs22 also deletes its tag rows, and a row here can
                    // only refer to a job in AppJobs22.
                    table.ForeignKey(
                        name: "FK_AppJobTag22_AppJobs22_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                }); 
            
            // This has the same layout as AppJobTag22, but both foreign keys point at the 23
            // tables, so a row cannot link a job and a tag that have different numbers.
            migrationBuilder.CreateTable(
                name: "AppJobTag23",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag23", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag23_AppJobQueueTags23_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag23_AppJobs23_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                }); 
            
            // This is the third copy of the layout, and the three tables stay alike only if each
            // column or key edit is made to all three.
            migrationBuilder.CreateTable(
                name: "AppJobTag24",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag24", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag24_AppJobQueueTags24_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs24 also deletes its AppJobTag24 rows.
                    table.ForeignKey(
                        name: "FK_AppJobTag24_AppJobs24_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                }); 
        }
    }
}
