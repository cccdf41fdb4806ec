/*
 * Supplies key and column definitions for creating the job and queue-tag tables in a SQL Server
 * migration. The column-building method returns the four-column set whose builders become the tag
 * table's columns. The two table callbacks then add a primary key on Id and a cascading foreign
 * key from QueueId to the matching queue table.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using AppJobColumns = global::OperationBuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataTables : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateAppJobsTable14(CreateTableBuilder<AppJobColumns> table)
            {
                // The constraint names are fixed strings, so a later migration that drops or
                // alters these keys must use the same names.
                table.PrimaryKey("PK_AppJobs46", x => x.Id);
                // With cascade delete, deleting a row in AppJobQueues46 also deletes every
                // AppJobs46 row that references it. AppJobQueues46 must already exist when this
                // constraint is created.
                table.ForeignKey(
                    name: "FK_AppJobs46_AppJobQueues46_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal AppJobQueueTagColumns BuildAppJobColumns8(ColumnsBuilder table)
            {
                // The first column is an identity column with seed 1 and increment 1, so SQL
                // Server assigns values 1, 2, 3 and so on. The others must be supplied on insert,
                // except the two nullable strings.
                return new AppJobQueueTagColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void CreateAppJobQueueTagsTable14(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags47", x => x.Id);
                // Unlike the jobs table, this key points at AppJobQueues47, and deleting a queue
                // there removes its tag rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags47_AppJobQueues47_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
