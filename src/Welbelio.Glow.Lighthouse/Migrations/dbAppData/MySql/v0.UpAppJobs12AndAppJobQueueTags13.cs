using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private void Up_38(
          MigrationBuilder migrationBuilder)
        {
          // Id is an auto-increment bigint, so inserts leave it unset and MySQL assigns it.
          migrationBuilder.CreateTable(
            name: "AppJobs12",
            columns: (table => new
            {
              Id = table.Column<long>(type: "bigint", nullable: false).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
              QueueId = table.Column<long>(type: "bigint", nullable: false)
            }),
            constraints: (table =>
            {
              table.PrimaryKey("PK_AppJobs12", x => x.Id);
              // The referenced queue table must already exist when this runs, because the
              // constraint is created together with the table. Deleting a queue row also deletes
              // every job row that points at it.
              table.ForeignKey(
                name: "FK_AppJobs12_AppJobQueues12_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues12",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            }));

          // TagName and TagValue both allow null, so a tag row may lack either part.
          migrationBuilder.CreateTable(
            name: "AppJobQueueTags13",
            columns: (table => new
            {
              Id = table.Column<long>(type: "bigint", nullable: false).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
              QueueId = table.Column<long>(type: "bigint", nullable: false),
              TagName = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true).Annotation("MySql:CharSet", "utf8mb4"),
              TagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true).Annotation("MySql:CharSet", "utf8mb4")
            }),
            constraints: (table =>
            {
              table.PrimaryKey("PK_AppJobQueueTags13", x => x.Id);
              // Tags reference the version-13 queue table, not the one jobs use. Deleting a queue
              // removes its tags with it.
              table.ForeignKey(
                name: "FK_AppJobQueueTags13_AppJobQueues13_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues13",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            }));
        }
    }
}
