/*
 * Adds two PostgreSQL tables to the initial schema as one step of the partial InitialSchema
 * migration, each keyed by a bigint identity Id and tied by QueueId to a queue table. AppJobs43
 * rows hold a required type string and JSON payload, and AppJobQueueTags44 rows hold an optional
 * key/value pair. Both foreign keys name AppJobQueues43 and AppJobQueues44, so those tables must
 * already exist when Up_107 runs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_107(MigrationBuilder migrationBuilder)
        {
            // IdentityAlwaysColumn maps to GENERATED ALWAYS AS IDENTITY, so PostgreSQL rejects an
            // explicit Id on insert unless OVERRIDING SYSTEM VALUE is given.
            migrationBuilder.CreateTable(
                name: "AppJobs43",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityAlwaysColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    ForModel_Type = table.Column<string>(type: "character varying(16384)", nullable: false),
                    ForModel_JSON = table.Column<string>(type: "character varying(16384)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobs43", x => x.Id);
                    // Cascade means deleting a queue row in AppJobQueues43 also deletes every job
                    // row that points at it.
                    table.ForeignKey(
                        name: "FK_AppJobs43_AppJobQueues43_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike AppJobs43, Id is GENERATED BY DEFAULT here, so an insert may supply its own
            // Id, and Key and Value may be null.
            migrationBuilder.CreateTable(
                name: "AppJobQueueTags44",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobQueueTags44", x => x.Id);
                    // Deleting a queue row in AppJobQueues44 removes all of its tag rows.
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags44_AppJobQueues44_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
