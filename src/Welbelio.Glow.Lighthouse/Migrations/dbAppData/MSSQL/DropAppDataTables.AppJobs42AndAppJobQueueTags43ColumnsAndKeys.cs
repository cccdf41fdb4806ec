/*
 * Supplies pieces of the SQL Server table definitions used by the DropAppDataTables migration. One
 * helper builds four column operations, and two others add a primary key and a cascading foreign
 * key on a queue id. The aliased tuple types carry the column operations, so the key lambdas
 * select columns through their Id and QueueId members. The key helpers take a CreateTableBuilder
 * typed on those tuples, so they run against columns that have already been declared.
 */
#pragma warning disable CS8981

using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using AppJobColumns = global::OperationBuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;
    using AppJobQueueTagColumns = global::OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private static void CreateAppJobsTable13(CreateTableBuilder<AppJobColumns> table)
        {
            // The key covers only the Id column.
            table.PrimaryKey("PK_AppJobs42", x => x.Id);
            // Deleting a row in AppJobQueues42 also deletes the AppJobs42 rows that reference it.
            table.ForeignKey(name: "FK_AppJobs42_AppJobQueues42_QueueId", principalTable: "AppJobQueues42", principalColumn: "Id", column: x => x.QueueId, onDelete: ReferentialAction.Cascade);
        }

        private static AppJobQueueTagColumns BuildAppJobColumns7(ColumnsBuilder table)
        {
            // The first column is an identity with seed 1 and increment 1, the second is a
            // required bigint, and the last two are optional nvarchar(max) columns.
            return new AppJobQueueTagColumns(
                table.Column<long>(type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
        }

        private static void CreateAppJobQueueTagsTable13(CreateTableBuilder<AppJobQueueTagColumns> table)
        {
            table.PrimaryKey("PK_AppJobQueueTags43", x => x.Id);
            // The cascade means removing an AppJobQueues43 row also removes its tag rows.
            table.ForeignKey(name: "FK_AppJobQueueTags43_AppJobQueues43_QueueId", principalTable: "AppJobQueues43", principalColumn: "Id", column: x => x.QueueId, onDelete: ReferentialAction.Cascade);
        }
    }
}
