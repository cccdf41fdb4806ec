/*
 * Supplies one empty migration step and a column factory for an 18-column SQLite table. Up_128
 * adds no operations, so running it changes nothing in the database. Define asks the given
 * ColumnsBuilder for each column in a fixed order and returns the resulting builders together in a
 * MachineStateRow, so anything reading that row depends on position.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_128(MigrationBuilder migrationBuilder)
        {
        }

        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each type argument is the AddColumnOperation builder alias, one per column, and the
            /// argument order must match the column order below. Nullability follows the CLR type:
            /// the int, long, bool and Guid columns are non-null, while the string and byte array
            /// columns allow null.
            /// </summary>
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> Define(ColumnsBuilder table)
            {
                // SQLite has no boolean or GUID storage class, so the bool column is stored as
                // INTEGER and the Guid as TEXT. Lengths such as 262144 (256 × 1024) and 16777216
                // (16 × 1024 × 1024) are carried on the operations, but SQLite itself does not
                // enforce declared lengths. Only the first column carries the Sqlite:Autoincrement
                // annotation.
                return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<bool>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }
        }
    }
}
