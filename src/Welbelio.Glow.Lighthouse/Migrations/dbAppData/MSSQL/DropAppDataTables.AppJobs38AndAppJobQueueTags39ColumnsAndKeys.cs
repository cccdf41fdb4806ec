/*
 * Builds parts of the SQL Server table-creation steps for a job table and a queue-tag table in
 * this migration. One method builds a four-column set: an identity bigint, a second required
 * bigint and two nullable nvarchar(max) columns. The other two take a CreateTableBuilder and add a
 * primary key on Id and a cascading foreign key from QueueId to a queue table's Id. The column-set
 * method returns the same type that the tag-table method's builder is typed over, so its output
 * can serve as the columns of the table that method constrains.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using AppJobQueueTagColumns = OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;
    using AppJobColumns = OperationBuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The key and foreign key read the Id and QueueId properties of the column tuple, so
            /// that tuple must expose both.
            /// </summary>
            internal void BuildAppJobsTable10(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs38", x => x.Id);
                // With cascade, deleting a row in AppJobQueues38 also deletes every job row whose
                // QueueId points at it.
                table.ForeignKey(
                    name: "FK_AppJobs38_AppJobQueues38_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagColumns BuildAppJobColumns6(ColumnsBuilder table)
            {
                // Identity "1, 1" makes SQL Server number the first column 1, 2, 3 and so on.
                return new AppJobQueueTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildAppJobQueueTagsTable10(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags39", x => x.Id);
                // This key targets AppJobQueues39, not the AppJobQueues38 used by the job table,
                // again with cascade delete.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags39_AppJobQueues39_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
