/*
 * Creates two PostgreSQL tables for one step of the initial schema: AppJobs45, which stores jobs
 * with a type, a queue reference and required text headers and body, and AppJobQueueTags46, which
 * stores optional key/value tags per queue. Each table has a bigint identity-by-default key and a
 * cascading foreign key to its queue table. AppJobQueues45 and AppJobQueues46 must therefore
 * already exist when this runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_110(MigrationBuilder migrationBuilder)
        {
            // With identity-by-default, the database generates Id when an insert omits it but
            // still accepts an explicit value. Headers and Body are non-null and limited to 16384
            // characters.
            migrationBuilder.CreateTable(
                name: "AppJobs45",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Type = table.Column<long>(type: "bigint", nullable: false),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    Headers = table.Column<string>(type: "character varying(16384)", unicode: false, maxLength: 16384, nullable: false),
                    Body = table.Column<string>(type: "character varying(16384)", unicode: false, maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobs45", x => x.Id);
                    // Because of the cascade, deleting a row in AppJobQueues45 also removes every
                    // job that points to it through QueueId.
                    table.ForeignKey(
                        name: "FK_AppJobs45_AppJobQueues45_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // TagKey and TagValue are both nullable, so a tag row can lack either part. QueueId is
            // required.
            migrationBuilder.CreateTable(
                name: "AppJobQueueTags46",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    TagValue = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobQueueTags46", x => x.Id);
                    // These tags reference AppJobQueues46, not AppJobQueues45, so they belong to a
                    // different queue table than the jobs above. Deleting that queue cascades to
                    // its tags.
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags46_AppJobQueues46_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
