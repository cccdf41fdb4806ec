/*
 * Defines thirty columns for one table in a SQLite migration and returns them in declaration order
 * as a single tuple of column builders. The method gets an EF Core ColumnsBuilder and calls its
 * Column method once per column, giving each column's CLR type, SQLite storage type, nullability
 * and, for text and binary columns, a maximum length. It keeps no state of its own, so repeated
 * calls with the same builder produce a fresh, identical set of definitions.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Takes the table's ColumnsBuilder and returns one OperationBuilder for an
            /// AddColumnOperation per column, so callers can read the columns by position. The
            /// thirty type arguments must match the thirty Column calls below one for one. Adding
            /// or removing a column means changing both, and every position after the change
            /// shifts. For example, the first 4096-length text column sits in position 8, so
            /// inserting a column ahead of it moves it to position 9.
            /// </summary>
            internal OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_58(ColumnsBuilder table)
            {
                // C# evaluates arguments left to right, so tuple slot N holds the Nth column
                // defined here. Guid is stored as TEXT. Both int and long use SQLite's INTEGER
                // type, which holds signed values up to 8 bytes, so only the CLR type separates
                // them. Two long columns (positions 26 and 30) are nullable while keeping the CLR
                // type long, so nullability comes from the flag, not the type. The limits are
                // powers of two: 16777216 bytes is 2^24 (16 MiB) and 262144 is 2^18. SQLite does
                // not enforce declared lengths on TEXT or BLOB, so these values only describe the
                // columns.
                return new OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(
                        type: "TEXT",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 4096,
                        nullable: true),
                    table.Column<byte[]>(
                        type: "BLOB",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<byte[]>(
                        type: "BLOB",
                        maxLength: 16777216,
                        nullable: true),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<int>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 262144,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 262144,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 32,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 1024,
                        nullable: true),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 256,
                        nullable: true),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: true),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: false),
                    table.Column<long>(
                        type: "INTEGER",
                        nullable: true));
            }
        }
    }
}
