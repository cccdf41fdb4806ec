/*
 * Creates ten PostgreSQL link tables, AppJobTag0, 1, 13 through 19 and 2, each pairing a job with
 * a queue tag and holding an optional isParameter text. Each table gets a composite primary key on
 * JobId and TagId. It also gets two cascading foreign keys, one to AppJobQueueTagsN and one to
 * AppJobsN, where N is the table's own suffix, so no table references a parent with a different
 * suffix. Up_134 is private, so its tables appear only when another member of the InitialSchema
 * partial class calls it. That call must come after the matching AppJobs and AppJobQueueTags
 * tables exist, because PostgreSQL rejects a foreign key whose referenced table is absent.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_134(MigrationBuilder migrationBuilder)
        {
            // Every table below repeats this shape, and only the suffix in the table, key and
            // constraint names changes. JobId is uuid, mapped from Guid, and TagId is bigint,
            // mapped from long; each needs a type compatible with the Id column it references.
            // isParameter is the only nullable column, and PostgreSQL rejects a value longer than
            // 16384 characters rather than truncating it.
            migrationBuilder.CreateTable(
                name: "AppJobTag0",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is the pair, so one job may link to many tags and one tag to many
                    // jobs. Inserting the same JobId and TagId pair twice into one table fails.
                    // JobId leads the key's index, which serves lookups by job better than lookups
                    // by tag alone.
                    table.PrimaryKey("PK_AppJobTag0", x => new { x.JobId, x.TagId });
                    // With Cascade, deleting a tag row from AppJobQueueTags0 also deletes every
                    // link row here that names it, instead of the delete being refused.
                    table.ForeignKey(
                        name: "FK_AppJobTag0_AppJobQueueTags0_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Likewise, deleting job Id X from AppJobs0 removes every AppJobTag0 row whose
                    // JobId is X, while links in the other suffixed tables are left alone.
                    table.ForeignKey(
                        name: "FK_AppJobTag0_AppJobs0_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same layout as AppJobTag0, but bound to the suffix 1 job and tag tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag1",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag1", x => new { x.JobId, x.TagId });
                    // The suffix in the principal table name must match the table being created,
                    // for example AppJobTag1 to AppJobQueueTags1, or links would point into
                    // another suffix's tag set.
                    table.ForeignKey(
                        name: "FK_AppJobTag1_AppJobQueueTags1_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag1_AppJobs1_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The sequence jumps from 1 to 13 and leaves 2 for last, the order the suffixes take
            // when sorted as strings (0, 1, 13 … 19, 2). Each table depends only on its own
            // suffix's parents and not on the other link tables, so the order among these ten
            // calls does not change the resulting schema.
            migrationBuilder.CreateTable(
                name: "AppJobTag13",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // As in every table here, a row is identified only by its job and tag, so
                    // isParameter cannot tell apart two links with the same pair.
                    table.PrimaryKey("PK_AppJobTag13", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag13_AppJobQueueTags13_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag13_AppJobs13_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag14",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key name carries the suffix. PostgreSQL backs each primary key with an
                    // index whose name must be unique within the schema, so two tables could not
                    // both use one PK name.
                    table.PrimaryKey("PK_AppJobTag14", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag14_AppJobQueueTags14_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Each foreign key name is FK_, the child table, the principal table and the
                    // column, so the ten tables never produce the same constraint name.
                    table.ForeignKey(
                        name: "FK_AppJobTag14_AppJobs14_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag15",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag15", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag15_AppJobQueueTags15_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag15_AppJobs15_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AppJobTag16 needs AppJobs16 and AppJobQueueTags16 to exist already, or this
            // CreateTable fails on its foreign keys.
            migrationBuilder.CreateTable(
                name: "AppJobTag16",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag16", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag16_AppJobQueueTags16_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Either cascade alone is enough to remove a link row. Deleting just the job,
                    // or just the tag, drops the row without the other parent being touched.
                    table.ForeignKey(
                        name: "FK_AppJobTag16_AppJobs16_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag17",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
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

            // AppJobTag18 follows the same rules: nullable isParameter of at most 16384
            // characters, a pair key, and two cascading parents with suffix 18.
            migrationBuilder.CreateTable(
                name: "AppJobTag18",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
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

            // AppJobTag19 closes the run of double-digit suffixes; its parents are AppJobs19 and
            // AppJobQueueTags19.
            migrationBuilder.CreateTable(
                name: "AppJobTag19",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag19", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag19_AppJobQueueTags19_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag19_AppJobs19_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AppJobTag2 comes last in this method, although it relies only on AppJobs2 and
            // AppJobQueueTags2, which must already exist when this call runs.
            migrationBuilder.CreateTable(
                name: "AppJobTag2",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    isParameter = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // As in the other tables, the key makes each job and tag pair appear at most
                    // once in AppJobTag2.
                    table.PrimaryKey("PK_AppJobTag2", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag2_AppJobQueueTags2_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // With both cascades in place, a link row in AppJobTag2 exists only while its
                    // AppJobs2 row and its AppJobQueueTags2 row both exist. Its JobId and TagId
                    // therefore always point at existing parents.
                    table.ForeignKey(
                        name: "FK_AppJobTag2_AppJobs2_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
