/*
 * Adds a nullable FrontPageImage column of up to 16384 characters to Customers and its numbered
 * copies Customers5 to Customers7, then creates AppJobTag5, AppJobTag6 and AppJobTag7, which link
 * jobs to queue tags. Up_147 adds its operations to the MigrationBuilder it is given, and they run
 * in the order added. The foreign keys point at AppJobs5 to AppJobs7 and AppJobQueueTags5 to
 * AppJobQueueTags7, so those tables must already exist when these operations run.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_147(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column can be added to a table that already has rows: those rows
            // get NULL, and no default value is needed.
            migrationBuilder.AddColumn<string>(
                name: "FrontPageImage",
                table: "Customers5",
                type: "character varying(16384)",
                maxLength: 16384,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "FrontPageImage",
                table: "Customers6",
                type: "character varying(16384)",
                maxLength: 16384,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "FrontPageImage",
                table: "Customers7",
                type: "character varying(16384)",
                maxLength: 16384,
                nullable: true);

            // The unnumbered Customers table gets the same column definition as its numbered
            // copies.
            migrationBuilder.AddColumn<string>(
                name: "FrontPageImage",
                table: "Customers",
                type: "character varying(16384)",
                maxLength: 16384,
                nullable: true);

            // The three CreateTable calls differ only in the number 5, 6 or 7 in their table, key
            // and constraint names. Each numbered link table joins the AppJobs and AppJobQueueTags
            // tables with the same number.
            migrationBuilder.CreateTable(
                name: "AppJobTag5",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets a job carry a given tag at most once, while one tag
                    // can be linked to many jobs. The Data column holds an optional value for each
                    // job and tag pair.
                    table.PrimaryKey("PK_AppJobTag5", x => new { x.JobId, x.TagId });
                    // With cascade, deleting a row from AppJobQueueTags5 also deletes every link
                    // row that uses that TagId.
                    table.ForeignKey(
                        name: "FK_AppJobTag5_AppJobQueueTags5_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs5 also deletes all of its tag links, so no link
                    // is left pointing at a missing job.
                    table.ForeignKey(
                        name: "FK_AppJobTag5_AppJobs5_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag6",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // Same key rule as AppJobTag5: at most one row for each JobId and TagId pair.
                    table.PrimaryKey("PK_AppJobTag6", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag6_AppJobQueueTags6_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs6 also deletes its rows here.
                    table.ForeignKey(
                        name: "FK_AppJobTag6_AppJobs6_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobTag7",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // Same key rule as AppJobTag5: at most one row for each JobId and TagId pair.
                    table.PrimaryKey("PK_AppJobTag7", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag7_AppJobQueueTags7_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This is the last operation in Up_147. Deleting a job from AppJobs7 also
                    // deletes its tag links in AppJobTag7.
                    table.ForeignKey(
                        name: "FK_AppJobTag7_AppJobs7_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
