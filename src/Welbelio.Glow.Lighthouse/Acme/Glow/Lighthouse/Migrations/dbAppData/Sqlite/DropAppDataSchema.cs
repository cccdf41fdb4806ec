/*
 * Supplies the SQLite column and key definitions for a table in an EF Core migration. Both column
 * builders return the same eleven columns, in the same order, wrapped in the ColumnSet tuple
 * alias. ConfigurePrimaryKey5 takes a CreateTableBuilder typed by that tuple, so it applies only
 * to a table whose columns came from one of them.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using ColumnSet = global::OperationBuilderTuple2<
        OperationBuilder<AddColumnOperation>,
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
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Columns are positional: a required auto-incrementing long, then four nullable
            /// strings limited to 1024, 1024, 1024 and 4096, a nullable long, two unbounded
            /// nullable strings, a required int and two required bools.
            /// </summary>
            internal ColumnSet BuildSqliteColumns(ColumnsBuilder table)
            {
                // The bools are stored as INTEGER because SQLite has no boolean storage class, and
                // the autoincrement annotation only affects a column that is the table's integer
                // primary key.
                return new ColumnSet(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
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
            /// Declares a single-column primary key named PK_AppFSMBuckets5 on the tuple's Id
            /// member, which the lambda resolves through the ColumnSet type.
            /// </summary>
            internal void ConfigurePrimaryKey5(CreateTableBuilder<ColumnSet> table)
            {
                table.PrimaryKey("PK_AppFSMBuckets5", x => x.Id);
            }

            /// <summary>
            /// Produces the same types, lengths, nullability and annotation as BuildSqliteColumns,
            /// column for column, so either can shape the same table.
            /// </summary>
            internal ColumnSet BuildSqliteColumnSet(ColumnsBuilder table)
            {
                // SQLite does not enforce the maxLength values on TEXT columns.
                return new ColumnSet(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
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
