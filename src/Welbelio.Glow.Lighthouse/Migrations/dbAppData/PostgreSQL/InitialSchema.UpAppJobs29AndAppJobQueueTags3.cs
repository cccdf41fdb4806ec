/*
 * Creates two PostgreSQL tables as one step of the InitialSchema migration: a jobs table and a
 * queue tags table. Each table links its QueueId to a queue table with cascade delete. Because of
 * those foreign keys, this step must run after the steps that create AppJobQueues29 and
 * AppJobQueues3.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_89(MigrationBuilder migrationBuilder)
        {
            // Every timestamp here is a non-null bigint, so each insert must supply all seven
            // values. JobHash and Arguments are also required strings of at most 16384 characters.
            // Arguments carries a column comment that is stored in the database itself.
            migrationBuilder.CreateTable(
                name: "AppJobs29",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    TimestampCreated = table.Column<long>(type: "bigint", nullable: false),
                    TimestampUpdated = table.Column<long>(type: "bigint", nullable: false),
                    TimestampLastChecked = table.Column<long>(type: "bigint", nullable: false),
                    TimestampCompleted = table.Column<long>(type: "bigint", nullable: false),
                    TimestampScheduled = table.Column<long>(type: "bigint", nullable: false),
                    TimestampScheduledEnded = table.Column<long>(type: "bigint", nullable: false),
                    ScheduledTimespanHandled = table.Column<long>(type: "bigint", nullable: false),
                    JobHash = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Arguments = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false, comment: "Stores the Data returned for the Job")
                },
                constraints: table =>
                {
                    // The identity-by-default annotation on Id lets PostgreSQL generate the key
                    // unless an insert supplies one explicitly.
                    table.PrimaryKey("PK_AppJobs29", x => x.Id);
                    // An insert fails if QueueId names no row in AppJobQueues29. Deleting a queue
                    // row also deletes every job that references it.
                    table.ForeignKey(
                        name: "FK_AppJobs29_AppJobQueues29_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Key and Value are both nullable, so a tag row may hold either one, both, or neither.
            migrationBuilder.CreateTable(
                name: "AppJobQueueTags3",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    Key = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // As with the jobs table, Id is a database-generated identity key.
                    table.PrimaryKey("PK_AppJobQueueTags3", x => x.Id);
                    // This key targets AppJobQueues3, not AppJobQueues29. Tags therefore attach to
                    // a different queue table than the jobs created above. Deleting one of those
                    // queues removes its tags.
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags3_AppJobQueues3_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
