/*
 * Defines the columns and primary key of an SQLite job-queue table for an Entity Framework Core
 * migration, as helpers nested inside the migration class. Each column-building method takes the
 * ColumnsBuilder that CreateTable hands to its column lambda and packs ten AddColumnOperation
 * builders into one tuple. ConfigurePrimaryKey takes a CreateTableBuilder typed on that same
 * tuple, so it fits a table whose columns were built as this tuple type.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using AppJobQueueColumns = global::ColumnBuilderTuple<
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

    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal AppJobQueueColumns BuildAppJobQueueColumns(ColumnsBuilder table)
            {
                // The arguments are positional and fill the tuple's slots in this order, so
                // reordering them moves a definition to a different tuple member. The first is a
                // non-null 64-bit key that SQLite fills by autoincrement. The last two store bool
                // as INTEGER, since SQLite has no boolean type.
                return new AppJobQueueColumns(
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

            internal void ConfigurePrimaryKey(CreateTableBuilder<AppJobQueueColumns> table)
            {
                // The lambda picks the tuple's Id member as the key. The constraint name is fixed
                // rather than derived from the table.
                table.PrimaryKey("PK_AppJobQueues1", x => x.Id);
            }

            internal AppJobQueueColumns BuildAppJobQueueColumnsV2(ColumnsBuilder table)
            {
                // Yields the same ten columns as BuildAppJobQueueColumns, with identical types,
                // lengths, nullability, autoincrement annotation and order, so either result fits
                // ConfigurePrimaryKey.
                return new AppJobQueueColumns(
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
