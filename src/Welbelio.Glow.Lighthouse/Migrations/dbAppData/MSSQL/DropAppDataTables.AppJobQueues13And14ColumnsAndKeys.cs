/*
 * Defines the column layout and primary keys for two SQL Server job queue tables inside an Entity
 * Framework Core migration. AddJobQueueColumns returns one tuple of ten column builders. The two
 * table methods are typed on that same tuple, so both tables share one column set. Each table
 * method then adds only its own named primary key.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using JobQueueColumns = ColumnBuilderTuple<
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
        Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets the key for the 13 table; the builder's generic type ties the lambda below to
            /// the columns AddJobQueueColumns produces.
            /// </summary>
            internal void BuildAppJobQueues13Table(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<JobQueueColumns> table)
            {
                // The key is chosen through the Id member of the column tuple, and the constraint
                // name must differ from the 14 table's, since SQL Server constraint names are
                // unique within a schema.
                table.PrimaryKey("PK_AppJobQueues13", x => x.Id);
            }

            /// <summary>
            /// Builds one fresh set of ten column definitions per call from the given
            /// ColumnsBuilder, so each table gets its own builders.
            /// </summary>
            internal JobQueueColumns AddJobQueueColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The tuple is positional, so reordering these arguments changes which column each
                // tuple slot refers to. The first column is a non-null bigint identity whose "1,
                // 1" annotation means seed 1, increment 1. The last three columns, one int and two
                // bit, are non-null.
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
            /// Mirrors the 13 method on the same column tuple and differs only in the key name.
            /// </summary>
            internal void BuildAppJobQueues14Table(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<JobQueueColumns> table)
            {
                // Uses its own constraint name so both tables can exist side by side.
                table.PrimaryKey("PK_AppJobQueues14", x => x.Id);
            }
        }
    }
}
