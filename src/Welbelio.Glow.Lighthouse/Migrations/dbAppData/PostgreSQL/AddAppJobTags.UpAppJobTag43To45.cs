/*
 * Builds three identically shaped link tables, AppJobTag43, AppJobTag44 and AppJobTag45, when this
 * migration is applied. Each table pairs a job id with a tag id, so one job can carry many tags
 * and one tag can mark many jobs. Each link table points only at the jobs table and the queue tags
 * table with its own suffix. Cascading deletes on both sides remove a link row as soon as either
 * end disappears. The principal tables must already exist when these CreateTable calls run, or
 * creating the foreign keys fails.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable, so every link row names exactly one job and one tag.
            migrationBuilder.CreateTable(
                name: "AppJobTag43",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key (JobId, TagId) allows each tag on a job only once;
                    // inserting the same pair twice, e.g. (7, 3) then (7, 3), fails with a key
                    // violation. Because JobId comes first, the key's index also serves lookups by
                    // job alone.
                    table.PrimaryKey("PK_AppJobTag43", x => new { x.JobId, x.TagId });
                    // Deleting a tag row in AppJobQueueTags43 also deletes every link that uses
                    // it.
                    table.ForeignKey(
                        name: "FK_AppJobTag43_AppJobQueueTags43_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job in AppJobs43 removes all its tag links, so links never
                    // outlive their job.
                    table.ForeignKey(
                        name: "FK_AppJobTag43_AppJobs43_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as AppJobTag43, but keyed against AppJobs44 and AppJobQueueTags44.
            migrationBuilder.CreateTable(
                name: "AppJobTag44",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag44", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag44_AppJobQueueTags44_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag44_AppJobs44_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout again, bound to AppJobs45 and AppJobQueueTags45.
            migrationBuilder.CreateTable(
                name: "AppJobTag45",
                columns: table => new
                {
                    JobId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag45", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag45_AppJobQueueTags45_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag45_AppJobs45_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
