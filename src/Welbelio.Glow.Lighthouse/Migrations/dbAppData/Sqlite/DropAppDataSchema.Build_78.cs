#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable SA1402

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// The thirty type arguments must match the thirty arguments in Build_78 one for one. Adding
        /// or removing a column means changing both lists by the same count.
        /// </summary>
        internal global::OperationBuilderTuple4<
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
            ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> Build_78(ColumnsBuilder table)
        {
            // Each argument fills the type slot at the same position, so reordering these calls
            // changes which builder sits in which slot. The CLR types map to SQLite storage
            // classes: Guid and string are stored as TEXT, int and long both as INTEGER, and
            // byte[] as BLOB. Value-type columns are non-nullable, except the two long columns
            // marked nullable: true, which need long? values. The maxLength values range from 32
            // up to 16777216, which is 2^24 bytes (16 MiB) for the two BLOB columns. The two
            // 262144-character text columns allow 256 Ki characters. SQLite itself does not
            // enforce declared lengths.
            return new global::OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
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
