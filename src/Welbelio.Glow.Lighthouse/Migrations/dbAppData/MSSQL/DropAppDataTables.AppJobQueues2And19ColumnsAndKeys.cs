/*
 * Supplies shared column and primary-key definitions for two job-queue tables in the
 * DropAppDataTables migration, so both tables use one ten-column layout. DefineColumns9 builds the
 * columns from a ColumnsBuilder. Its result becomes the type parameter of the CreateTableBuilder
 * that the key methods receive. The two key methods differ only in the constraint name they apply.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using JobQueueColumns = ColumnBuilderTuple<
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
            /// Names the key PK_AppJobQueues19 on the Id column; the builder's type parameter ties
            /// this call to a table whose columns came from DefineColumns9.
            /// </summary>
            internal void AddJobQueuesPrimaryKey(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues19", x => x.Id);
            }

            /// <summary>
            /// The tuple takes its columns by position, so reordering the arguments changes which
            /// column each tuple member refers to.
            /// </summary>
            internal JobQueueColumns DefineColumns9(ColumnsBuilder table)
            {
                // The first column is a non-null bigint with SQL Server identity seed 1 and
                // increment 1; the last three are non-null.
                return new JobQueueColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "nvarchar(max)", nullable: true),
                    table.Column<string>(type: "nvarchar(450)", nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false),
                    table.Column<bool>(type: "bit", nullable: false));
            }

            /// <summary>
            /// Puts the same Id key in place as the method above but names it PK_AppJobQueues2, so
            /// each table's constraint keeps its own name.
            /// </summary>
            internal void AddSecondaryJobQueuesPrimaryKey(CreateTableBuilder<JobQueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues2", x => x.Id);
            }
        }
    }
}
