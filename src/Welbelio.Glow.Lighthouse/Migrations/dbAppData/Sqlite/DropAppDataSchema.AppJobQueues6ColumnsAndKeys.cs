/*
 * Defines the columns and primary key for a ten-column SQLite table in an EF Core migration. Each
 * builder method fills a positional QueueColumns tuple from a ColumnsBuilder, as a CreateTable
 * columns callback does, and ConfigurePrimaryKey7 runs afterwards in the constraints callback
 * against that same tuple type.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using QueueColumns = ColumnBuilderTuple<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Tuple slots are positional, so reordering these calls changes which column each slot
            /// holds. Slot one is a non-null INTEGER with SQLite autoincrement; TEXT lengths cap at
            /// 1024, 1024 and 4096, two TEXT slots are unbounded, and bools are stored as INTEGER
            /// because SQLite has no boolean type.
            /// </summary>
            internal QueueColumns BuildQueueColumns3(ColumnsBuilder table)
            {
                return new QueueColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// The constraint name is fixed, and the selector reads the tuple's Id member, so it
            /// only fits the QueueColumns type the builders return.
            /// </summary>
            internal void ConfigurePrimaryKey7(CreateTableBuilder<QueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues6", x => x.Id);
            }

            /// <summary>
            /// Yields the same ten column shapes as BuildQueueColumns3, slot for slot, so either
            /// can pair with ConfigurePrimaryKey7.
            /// </summary>
            internal QueueColumns BuildQueueColumnsAlternate(ColumnsBuilder table)
            {
                return new QueueColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<string>(type: "TEXT", nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false));
            }
        }
    }
}
