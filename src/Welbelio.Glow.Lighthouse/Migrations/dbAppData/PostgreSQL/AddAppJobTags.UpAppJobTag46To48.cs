/*
 * Creates three PostgreSQL join tables, AppJobTag46, AppJobTag47 and AppJobTag48, that link job
 * rows to tag rows many-to-many when the migration runs. Each table has an integer JobId and an
 * integer TagId, uses that pair as its primary key, and points each column at the Id of the jobs
 * or queue-tags table with the same numeric suffix. The referenced AppJobs and AppJobQueueTags
 * tables must already exist when Up runs, or the foreign keys cannot be created.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;


#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250704054116_v1")]
    public partial class AddAppJobTags : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable integers and neither is an identity column, so every
            // link row must supply one job id and one tag id.
            migrationBuilder.CreateTable(
                name: "AppJobTag46",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "integer", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key rejects a repeated pair: inserting (5, 2) twice fails,
                    // while (5, 2) and (5, 3) can both exist.
                    table.PrimaryKey("PK_AppJobTag46", x => new
                    {
                        x.JobId,
                        x.TagId
                    });
                    // Cascade delete removes every link row for a tag when its AppJobQueueTags46
                    // row is deleted, so the deletion is not blocked by jobs that still use the
                    // tag.
                    table.ForeignKey(
                        name: "FK_AppJobTag46_AppJobQueueTags46_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job in AppJobs46 likewise removes all of its tag links.
                    table.ForeignKey(
                        name: "FK_AppJobTag46_AppJobs46_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as AppJobTag46, bound to the tables with suffix 47.
            migrationBuilder.CreateTable(
                name: "AppJobTag47",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "integer", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag47", x => new
                    {
                        x.JobId,
                        x.TagId
                    });
                    // A tag from another suffix, such as AppJobQueueTags48, cannot be linked here,
                    // because this key only accepts ids from AppJobQueueTags47.
                    table.ForeignKey(
                        name: "FK_AppJobTag47_AppJobQueueTags47_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag47_AppJobs47_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout again, bound to the tables with suffix 48.
            migrationBuilder.CreateTable(
                name: "AppJobTag48",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "integer", nullable: false),
                    TagId = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag48", x => new
                    {
                        x.JobId,
                        x.TagId
                    });
                    table.ForeignKey(
                        name: "FK_AppJobTag48_AppJobQueueTags48_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // JobId is the leading column of the composite key, so lookups by job can use
                    // the primary key index.
                    table.ForeignKey(
                        name: "FK_AppJobTag48_AppJobs48_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
