/*
 * Creates two PostgreSQL tables: AppJobs6, holding one row per job with text fields, timing values
 * and an exit code, and AppJobQueueTags7, holding optional key/value pairs. Each row of both
 * tables points to a parent queue row through a non-null QueueId. Both tables use bigint Ids that
 * the database generates as identity-by-default columns. Both foreign keys cascade on delete. The
 * referenced queue tables must already exist when this runs, or creating the foreign keys fails.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_f20240312115858_v0_PostgreSQL_4(MigrationBuilder migrationBuilder)
        {
            // Every text column and ExitCode, RunAfter and CreatedAt are non-null, so each insert
            // must supply them; PostActions is non-null but defaults to 0; only Duration,
            // RunTimeout, TemplateDuration and ModifiedAt may be left null.
            migrationBuilder.CreateTable(
                name: "AppJobs6",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    Designator = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Type = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    DependsOn = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Arguments = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Configs = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Incoming = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Status = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Stage = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    Return = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    ExitCode = table.Column<int>(type: "integer", nullable: false),
                    Duration = table.Column<TimeSpan>(type: "interval", nullable: true),
                    PostActions = table.Column<bool>(type: "bit(1)", nullable: false, defaultValueSql: "B'0'"),
                    RunAfter = table.Column<DateTimeOffset>(type: "timestamp with time zone", nullable: false, comment: "The earliest possible time the job will run."),
                    RunTimeout = table.Column<TimeSpan>(type: "interval", nullable: true),
                    TemplateDuration = table.Column<TimeSpan>(type: "interval", nullable: true),
                    CreatedAt = table.Column<DateTimeOffset>(type: "timestamp with time zone", nullable: false, comment: "When the item was created"),
                    ModifiedAt = table.Column<DateTimeOffset>(type: "timestamp with time zone", nullable: true, comment: "When the item was modified")
                },
                constraints: table =>
                {
                    // Because Id is an identity-by-default column rather than identity-always, an
                    // insert may also supply its own Id; the primary key then rejects any value
                    // that is already taken.
                    table.PrimaryKey("PK_AppJobs6", x => x.Id);
                    // QueueId is non-null, so every job must reference an existing AppJobQueues6
                    // row. Deleting that queue row deletes all of its jobs in the same statement.
                    table.ForeignKey(
                        name: "FK_AppJobs6_AppJobQueues6_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Key and Value are both nullable, and no unique constraint covers QueueId and Key. A
            // queue may therefore hold several tags with the same key, or tags with a null key.
            migrationBuilder.CreateTable(
                name: "AppJobQueueTags7",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false).Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key covers Id alone. For example, two rows with QueueId 5 and Key "env"
                    // are both accepted, because each gets its own Id.
                    table.PrimaryKey("PK_AppJobQueueTags7", x => x.Id);
                    // This key points at AppJobQueues7, not at the AppJobQueues6 table that jobs
                    // reference. Deleting a row there removes all of its tags.
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags7_AppJobQueues7_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
