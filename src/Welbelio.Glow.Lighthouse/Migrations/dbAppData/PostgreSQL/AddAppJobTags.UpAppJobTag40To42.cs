/*
 * Adds three PostgreSQL join tables, one each for the 40, 41 and 42 table sets, and each pairs a
 * job row with a tag row. Entity Framework Core runs Up when this migration is applied to the
 * database of the attributed context. Each table gets two integer columns, a composite primary key
 * and two cascading foreign keys. The AppJobs and AppJobQueueTags tables with the same suffix must
 * already exist, because the foreign keys reference their Id columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
[DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
[Migration("20250704054116_v1")]
public partial class AddAppJobTags : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Both columns are non-nullable because each row stands for one job-tag pairing and both
        // columns form the key.
        migrationBuilder.CreateTable(
            name: "AppJobTag40",
            columns: table => new
            {
                JobId = table.Column<int>(type: "integer", nullable: false),
                TagId = table.Column<int>(type: "integer", nullable: false)
            },
            constraints: table =>
            {
                // The composite key over JobId and TagId lets a job carry many tags and a tag
                // belong to many jobs, but each pair can be stored only once; inserting (5, 9)
                // twice fails on the second insert.
                table.PrimaryKey("PK_AppJobTag40", x => new { x.JobId, x.TagId });
                // Deleting a tag from AppJobQueueTags40 also deletes every pairing that uses it.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobQueueTags40_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job from AppJobs40 also removes its pairings, so no row is left
                // pointing at a missing job.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobs40_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // This table has the same shape as the 40 table but is bound to the 41 job and tag tables.
        migrationBuilder.CreateTable(
            name: "AppJobTag41",
            columns: table => new
            {
                JobId = table.Column<int>(type: "integer", nullable: false),
                TagId = table.Column<int>(type: "integer", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppJobTag41", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag41_AppJobQueueTags41_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag41_AppJobs41_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // This table has the same shape again for the 42 set, and the suffix in each table, key
        // and constraint name matches so that each join table references only its own set.
        migrationBuilder.CreateTable(
            name: "AppJobTag42",
            columns: table => new
            {
                JobId = table.Column<int>(type: "integer", nullable: false),
                TagId = table.Column<int>(type: "integer", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppJobTag42", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag42_AppJobQueueTags42_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag42_AppJobs42_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }
}
