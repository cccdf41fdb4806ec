/*
 * Builds three SQL Server tables for job queues, queue tags and jobs with EF Core's
 * MigrationBuilder. Up_118 issues the CreateTable calls in sequence. Each table gets a bigint
 * identity primary key, and foreign keys on QueueId tie tag rows and job rows to a queue table
 * with cascading deletes. The order matters because a foreign key can only be created once its
 * principal table exists, so AppJobQueues5 is created before AppJobs5, which references it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_118(MigrationBuilder migrationBuilder)
        {
            // The Annotation call makes Id an identity column seeded at 1 and stepping by 1, so
            // inserted rows get 1, 2, 3 and so on. The text columns name nvarchar(max) explicitly
            // as their SQL type, and the maxLength of 16384 is passed alongside it.
            // MaximumParallelExecutions and both retention times may be null, while JobPriority
            // and IsEnabled always need a value.
            migrationBuilder.CreateTable(
                name: "AppJobQueues5",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    OwnerId = table.Column<long>(type: "bigint", nullable: false),
                    Order = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    Description = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                    IsEnabled = table.Column<bool>(type: "bit", nullable: false),
                    CreationDate = table.Column<long>(type: "bigint", nullable: false),
                    MaximumParallelExecutions = table.Column<int>(type: "int", nullable: true),
                    JobPriority = table.Column<int>(type: "int", nullable: false),
                    FailedJobRetentionTime = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    CompletedJobRetentionTime = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key covers Id alone, and no index on OwnerId is created here.
                    table.PrimaryKey("PK_AppJobQueues5", x => x.Id);
                });

            // Tag rows store a QueueId plus a Name and Tag pair, and both text columns accept
            // null.
            migrationBuilder.CreateTable(
                name: "AppJobQueueTags6",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Tag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobQueueTags6", x => x.Id);
                    // The principal table named here is AppJobQueues6, not the AppJobQueues5 table
                    // created above. AppJobQueues6 therefore has to exist when this statement
                    // runs, or the table creation fails. With Cascade, deleting a queue row in
                    // AppJobQueues6 deletes its tag rows.
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags6_AppJobQueues6_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // QueueId is nullable here, unlike in the tag table, so a job row may belong to no
            // queue. Both notification timestamps and MinimumTimeBetweenExecutions are bigint and
            // may also stay null.
            migrationBuilder.CreateTable(
                name: "AppJobs5",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                                .Annotation("SqlServer:Identity", "1, 1"),
                            ScriptId = table.Column<long>(type: "bigint", nullable: false),
                            QueueId = table.Column<long>(type: "bigint", nullable: true),
                            Name = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                            Description = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: false),
                            IsEnabled = table.Column<bool>(type: "bit", nullable: false),
                            LastEditDate = table.Column<long>(type: "bigint", nullable: false),
                            CreationDate = table.Column<long>(type: "bigint", nullable: false),
                            IsConsistent = table.Column<bool>(type: "bit", nullable: false),
                            MaximumParallelExecutions = table.Column<int>(type: "int", nullable: true),
                            MinimumTimeBetweenExecutions = table.Column<long>(type: "bigint", nullable: true),
                            AllowInstantTrigger = table.Column<bool>(type: "bit", nullable: false),
                            JobPriority = table.Column<int>(type: "int", nullable: false),
                            LastMissedCompletionNotificationTimestamp = table.Column<long>(type: "bigint", nullable: true),
                            LastFailedCompletionNotificationTimestamp = table.Column<long>(type: "bigint", nullable: true),
                            FailedJobRetentionTime = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                            CompletedJobRetentionTime = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobs5", x => x.Id);
                    // This constraint needs AppJobQueues5 to exist, which is why this table is
                    // created after it. Rows whose QueueId is null are not checked against the
                    // queue table. With Cascade, deleting a queue in AppJobQueues5 also deletes
                    // every job that points to it.
                    table.ForeignKey(
                        name: "FK_AppJobs5_AppJobQueues5_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
