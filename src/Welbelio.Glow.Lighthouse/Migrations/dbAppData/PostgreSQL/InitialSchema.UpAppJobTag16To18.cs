/*
 * Creates three PostgreSQL tables, AppJobTag16, AppJobTag17 and AppJobTag18, inside the private
 * step Up_133 of the partial InitialSchema migration. Each table joins one job to one queue tag
 * and holds an optional text value of up to 16384 characters. Each table's keys point only at the
 * job and tag tables with the same number, so AppJobs16–18 and AppJobQueueTags16–18 must already
 * exist when this step runs. Otherwise the foreign keys cannot be created.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_133(MigrationBuilder migrationBuilder)
        {
            // JobId is a uuid and TagId a bigint so that they match the Id columns they reference.
            // Value is nullable, so a job can carry a tag with no value.
            migrationBuilder.CreateTable(
                name: "AppJobTag16",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // With the composite key (JobId, TagId), a job holds at most one row per tag.
                    // Writing a second value for the same tag on the same job fails unless the
                    // existing row is updated.
                    table.PrimaryKey("PK_AppJobTag16", x => new { x.JobId, x.TagId });
                    // Deleting a tag from AppJobQueueTags16 also deletes every job's row for that
                    // tag.
                    table.ForeignKey(
                        name: "FK_AppJobTag16_AppJobQueueTags16_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs16 removes its tag rows. Because both keys
                    // cascade, no row outlives either of its parents.
                    table.ForeignKey(
                        name: "FK_AppJobTag16_AppJobs16_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same columns and rules as AppJobTag16, tied to the 17 tables. A change to one
            // table's shape has to be repeated in all three.
            migrationBuilder.CreateTable(
                name: "AppJobTag17",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag17", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag17_AppJobQueueTags17_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag17_AppJobs17_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape again, referencing AppJobs18 and AppJobQueueTags18.
            migrationBuilder.CreateTable(
                name: "AppJobTag18",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag18", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag18_AppJobQueueTags18_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag18_AppJobs18_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
