using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns one builder per column, 24 in all. The type argument list here, the one in
            /// the constructor below, and the number of column calls must all stay the same length.
            /// </summary>
            internal global::ColumnBuilderTuple2<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns_v0_136(ColumnsBuilder table)
            {
                // No column names are given, so each builder's position in the tuple is its only
                // link to a column. Inserting or reordering a call shifts every later type and
                // nullability onto a different column. The Guid is stored as char(36), which fits
                // 32 hex digits plus 4 hyphens, under an ASCII collation. The utf8mb4 charset is
                // set only on the string columns. Booleans map to tinyint(1), and datetime(6)
                // keeps microseconds.
                return new global::ColumnBuilderTuple2<
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                    AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<bool>(type: "tinyint(1)", nullable: false),
                    table.Column<bool>(type: "tinyint(1)", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime(6)", nullable: true));
            }
        }
    }
}
