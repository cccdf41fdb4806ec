/*
 * Defines the ten columns and the named primary key of a SQLite table as Entity Framework Core
 * migration helpers on a nested class of the migration. The column helpers take a ColumnsBuilder
 * and return the ten column builders bundled into one tuple. The key helper takes a
 * CreateTableBuilder typed by that same tuple, so its lambda can pick the key column from it. EF
 * Core names each column after the property of the returned object that holds its builder, so the
 * tuple's member names become the column names.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using QueueColumns = global::ColumnBuilderTuple<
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

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Tuple slots are filled by position, so this order fixes which builder, and so which
            /// column name, each slot gets. Swapping two same-typed entries, such as the two
            /// 1024-length TEXT columns, would still compile but would exchange their definitions.
            /// The bools and the int are stored as SQLite INTEGER, and only the first column and
            /// the last three are NOT NULL.
            /// </summary>
            internal QueueColumns BuildQueueColumns(ColumnsBuilder table)
            {
                // The Sqlite:Autoincrement annotation asks the provider to emit AUTOINCREMENT,
                // which SQLite accepts only on an INTEGER PRIMARY KEY column.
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
            /// The constraint name is given explicitly here rather than derived, so any later
            /// operation that refers to this key by name must use the same string.
            /// </summary>
            internal void ConfigurePrimaryKey3(CreateTableBuilder<QueueColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueues23", x => x.Id);
            }

            /// <summary>
            /// Returns the same ten definitions, in the same order, as BuildQueueColumns, so tables
            /// built from either get an identical shape. An edit made to one method and not
            /// repeated in the other makes the two tables diverge.
            /// </summary>
            internal QueueColumns BuildQueueColumnsCopy(ColumnsBuilder table)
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
