/*
 * Defines, in the SQLite type names, the thirty columns of one table for this migration, as typed
 * operation builders that the migration can pass on without naming them. Each
 * ColumnsBuilder.Column call creates an AddColumnOperation and wraps it in a builder. The builders
 * are packed, in call order, into a single OperationBuilderTuple4 value. Columns are identified
 * only by position, so the order of the calls must match the order of the thirty type arguments
 * and whatever reads the tuple.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CA1814
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns one builder per column, in the same position as its Column call below.
            /// Adding, removing or reordering a column means changing the type arguments here, in
            /// the constructor call and in the matching Column call together, keeping thirty in
            /// each.
            /// </summary>
            internal OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns(ColumnsBuilder table)
            {
                // Guid is stored as TEXT, int and long as INTEGER, string as TEXT and byte[] as
                // BLOB. With nullable reference types disabled, the nullable argument alone
                // decides NOT NULL. The value-type columns are non-nullable except the two long
                // columns at positions 26 and 30, which may hold NULL. Every string and byte[]
                // column is nullable. The maxLength values are recorded on each operation, and
                // SQLite does not enforce declared lengths. For example, 16777216 is 16 × 1024 ×
                // 1024 for the two BLOB columns, and 262144 is 256 × 1024 for the two widest TEXT
                // columns.
                return new OperationBuilderTuple4<
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<int>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: true));
            }
        }
    }
}
#pragma warning restore CA1814
