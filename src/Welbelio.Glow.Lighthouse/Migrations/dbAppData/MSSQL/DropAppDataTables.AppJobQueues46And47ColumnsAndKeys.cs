/*
 * Builds the column set and primary keys for two SQL Server job-queue tables during an Entity
 * Framework Core migration. A single column factory returns a ten-slot tuple of column builders,
 * and each of two key methods takes a table built from that tuple. The key methods differ only in
 * constraint name, so both tables share one column layout.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using JobQueueColumns = global::ColumnBuilderTuple<
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The lambda picks the tuple's Id slot as the key column, and the constraint is named
            /// PK_AppJobQueues46.
            /// </summary>
            internal void ConfigureJobQueueKey(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues46", x => x.Id);
            }

            internal JobQueueColumns DefineJobQueueColumns5(ColumnsBuilder table)
            {
                // The identity annotation "1, 1" makes SQL Server number rows from 1, stepping by
                // 1 (1, 2, 3...). The column is not nullable, which lets it serve as the key.
                OperationBuilder<AddColumnOperation> id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                OperationBuilder<AddColumnOperation> jobName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                OperationBuilder<AddColumnOperation> requestNode = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                OperationBuilder<AddColumnOperation> responseNode = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                OperationBuilder<AddColumnOperation> startedTime = table.Column<long>(type: "bigint", nullable: true);
                OperationBuilder<AddColumnOperation> completedTime = table.Column<string>(type: "nvarchar(max)", nullable: true);
                OperationBuilder<AddColumnOperation> warnMessage = table.Column<string>(type: "nvarchar(450)", nullable: true);
                // These three columns are not nullable and have no default, so every insert must
                // give them a value.
                OperationBuilder<AddColumnOperation> finalMessage = table.Column<int>(type: "int", nullable: false);
                OperationBuilder<AddColumnOperation> progressBarMessage = table.Column<bool>(type: "bit", nullable: false);
                OperationBuilder<AddColumnOperation> progress = table.Column<bool>(type: "bit", nullable: false);
                // Arguments are positional, so reordering them changes which builder each tuple
                // slot holds.
                return new JobQueueColumns(id, jobName, requestNode, responseNode, startedTime, completedTime, warnMessage, finalMessage, progressBarMessage, progress);
            }

            /// <summary>
            /// Uses a second constraint name because SQL Server needs constraint names to be unique
            /// within a schema.
            /// </summary>
            internal void ConfigureJobQueueKeyRetry(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues47", x => x.Id);
            }
        }
    }
}
