/*
 * Defines thirty column operations for one SQLite table in an Entity Framework Core migration.
 * BuildColumns_102 calls the supplied ColumnsBuilder once per column and packs the resulting
 * builders, in declaration order, into one OperationBuilderTuple4 value. The column types cover a
 * GUID key stored as TEXT, INTEGER counters and flags, length-capped TEXT fields and two large
 * BLOB fields. Nothing here names a column, so each column is known only by its position in the
 * returned tuple.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The thirty ColumnOp type arguments must match the thirty Column calls below
            /// one-to-one and in the same order. Adding, removing or reordering a column means
            /// editing this signature, the constructor call and any code that reads tuple
            /// positions, all together.
            /// </summary>
            internal OperationBuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                                            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                                            ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns_102(ColumnsBuilder table)
            {
                // Non-nullable value types become NOT NULL columns. The long columns at positions
                // 26 and 30 are nullable, so they accept NULL. SQLite does not enforce declared
                // lengths, so the maxLength values, such as 16777216 for each BLOB and 262144 for
                // the two large TEXT columns, are only recorded on the operations.
                return new OperationBuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                                                  ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp,
                                                  ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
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
