using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private void Up_13D(MigrationBuilder migrationBuilder)
        {
                        migrationBuilder.CreateTable(
                name: "AppJobs34",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: true),
                    Trace = table.Column<string>(type: "character varying(16384)", maxLength: 16384, unicode: false, nullable: true),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, unicode: false, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobs34", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppJobs34_AppJobQueues34_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppJobQueueTags35",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    Tag = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    Value = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobQueueTags35", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags35_AppJobQueues35_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

        }
    }
}
