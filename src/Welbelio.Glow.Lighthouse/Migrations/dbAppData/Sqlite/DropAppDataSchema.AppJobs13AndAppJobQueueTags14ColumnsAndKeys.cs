/*
 * Supplies table setup steps for an Entity Framework Core SQLite migration. The key and
 * foreign-key steps configure tables whose column sets are typed as tuples of column operations.
 * DefineQueueColumns3 builds a four-column set whose type matches the one CreateJobQueueTagsTable
 * expects. Both key setups point their QueueId at a queue table's Id and cascade deletes.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes a builder typed over thirty columns, though only Id and QueueId are used here.
            /// </summary>
            internal void CreateJobsTable(CreateTableBuilder<OperationBuilderTuple4<
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation,
                ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppJobs13", x => x.Id);
                // Cascade means deleting a row in AppJobQueues13 also deletes the AppJobs13 rows
                // whose QueueId matches its Id.
                table.ForeignKey(
                    name: "FK_AppJobs13_AppJobQueues13_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The column order here fixes which tuple slot each operation occupies.
            /// </summary>
            internal OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineQueueColumns3(ColumnsBuilder table)
            {
                // The first column carries the SQLite autoincrement annotation, so the database
                // assigns its values. The second is a required integer. The last two are optional
                // text of at most 16384 characters.
                return new OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void CreateJobQueueTagsTable(CreateTableBuilder<OperationBuilderQuad2<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags14", x => x.Id);
                // This key targets AppJobQueues14, not AppJobQueues13, and deleting a queue row
                // there removes its tag rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags14_AppJobQueues14_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
