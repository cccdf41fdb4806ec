/*
 * Supplies EF Core migration helpers that set up the column builders and key constraints for a
 * jobs table and a queue-tags table on SQL Server. One method builds four column builders as a
 * QueueTagColumns group. Two others take a table builder typed on a column group and add its
 * primary key and a cascading foreign key to a queue table. The aliases shorten the long generic
 * builder types used in these signatures.
 */
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using JobColumns = global::OperationBuilderTuple4<
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
        ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using QueueTagColumns = global::OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Reads Id and QueueId from the JobColumns group, so those members must name the key
            /// columns created for that table.
            /// </summary>
            internal void CreateJobsTable2(CreateTableBuilder<JobColumns> table)
            {
                table.PrimaryKey(
                    "PK_AppJobs49",
                    x => x.Id);
                // Deleting a row in AppJobQueues49 also deletes the job rows whose QueueId refers
                // to it.
                table.ForeignKey(
                    "FK_AppJobs49_AppJobQueues49_QueueId",
                    x => x.QueueId,
                    "AppJobQueues49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The four builders go into the group in constructor order, so that order decides
            /// which column each tuple member maps to.
            /// </summary>
            internal QueueTagColumns DefineJobColumns2(ColumnsBuilder table)
            {
                // The first column is a non-null bigint with SQL Server identity seed 1 and
                // increment 1, so the database fills in its values.
                return new QueueTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation(
                            "SqlServer:Identity",
                            "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Works like CreateJobsTable2, but uses the four-column group from DefineJobColumns2
            /// and the tag table's own constraint names.
            /// </summary>
            internal void CreateQueueTagsTable(CreateTableBuilder<QueueTagColumns> table)
            {
                table.PrimaryKey(
                    "PK_AppJobQueueTags5",
                    x => x.Id);
                // Deleting a row in AppJobQueues5 also deletes its tag rows.
                table.ForeignKey(
                    "FK_AppJobQueueTags5_AppJobQueues5_QueueId",
                    x => x.QueueId,
                    "AppJobQueues5",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
