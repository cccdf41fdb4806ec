/*
 * Recreates two job-related SQL Server tables in a private step of a partial migration class. One
 * is a tag table whose rows belong to queues in AppJobQueues29. The other is a job table whose
 * rows belong to queues in AppJobQueues28. Both tables get a bigint identity key and a cascading
 * foreign key on QueueId, so both parent queue tables must already exist when this step runs.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_89(MigrationBuilder migrationBuilder)
        {
            // Identity "1, 1" sets seed 1 and increment 1, so the first inserted tag gets Id 1 and
            // the next gets 2. TagType and TagValue may be null.
            migrationBuilder.CreateTable(
                name: "AppJobQueueTags29",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    TagType = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    TagValue = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobQueueTags29", x => x.Id);
                    // Cascade delete means that removing a row from AppJobQueues29 also removes
                    // every tag whose QueueId points at it.
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags29_AppJobQueues29_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike the tag table, every column here is non-nullable, so inserts must supply
            // Payload and LastError text as well as every numeric field. Status, priority, retry
            // and timing values are all stored as plain bigint.
            migrationBuilder.CreateTable(
                name: "AppJobs28",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false, comment: "")
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QueueId = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    RequestType = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    Status = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    ToMask = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    Priority = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    RetryCount = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    MaxRetries = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    Duration = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    LastExecutionTimestamp = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    TimeoutTimestamp = table.Column<long>(type: "bigint", nullable: false, comment: ""),
                    Payload = table.Column<string>(type: "nvarchar(max)", nullable: false, comment: ""),
                    LastError = table.Column<string>(type: "nvarchar(max)", nullable: false, comment: "")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobs28", x => x.Id);
                    // This key references the 28-numbered queue table, not the 29-numbered one
                    // used by the tag table. Deleting a queue there also deletes its jobs.
                    table.ForeignKey(
                        name: "FK_AppJobs28_AppJobQueues28_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
