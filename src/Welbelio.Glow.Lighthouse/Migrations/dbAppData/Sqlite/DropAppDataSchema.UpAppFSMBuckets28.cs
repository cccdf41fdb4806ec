/*
 * Defines the SQLite table AppFSMBuckets28 as one step of the DropAppDataSchema migration. Up_16
 * passes CreateTable two delegates from ColumnDefinitions: BuildColumns4 first builds the eleven
 * column operations into a TableColumns object, then DefinePrimaryKey reads that object to declare
 * the key.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using TableColumns = global::OperationBuilderTuple2<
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
        /// <inheritdoc />
        private void Up_16(MigrationBuilder migrationBuilder)
        {
            // EF Core takes column names from the property names of the object that the columns
            // delegate returns, so those names come from TableColumns' members.
            migrationBuilder.CreateTable(
                name: "AppFSMBuckets28",
                columns: new ColumnDefinitions().BuildColumns4,
                constraints: new ColumnDefinitions().DefinePrimaryKey);
        }

        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The first column is a required 64-bit INTEGER marked Sqlite:Autoincrement. Booleans
            /// map to INTEGER because SQLite has no boolean type. SQLite does not enforce the 1024
            /// and 4096 maxLength values, but they remain part of the migration's column
            /// operations.
            /// </summary>
            internal TableColumns BuildColumns4(ColumnsBuilder table)
            {
                // The argument order fixes which TableColumns slot holds which column, so
                // reordering these calls changes the resulting columns.
                return new TableColumns(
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
            /// CreateTable invokes this after the columns delegate, so the builder already holds
            /// the TableColumns object that the key selector reads.
            /// </summary>
            internal void DefinePrimaryKey(CreateTableBuilder<TableColumns> table)
            {
                // The key covers the single column exposed as Id and takes the explicit name
                // PK_AppFSMBuckets28.
                table.PrimaryKey("PK_AppFSMBuckets28", x => x.Id);
            }

            /// <summary>
            /// Builds the same eleven columns, with the same types, lengths, nullability and
            /// annotation, as BuildColumns4.
            /// </summary>
            internal TableColumns BuildColumnsForTable(ColumnsBuilder table)
            {
                return new TableColumns(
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
