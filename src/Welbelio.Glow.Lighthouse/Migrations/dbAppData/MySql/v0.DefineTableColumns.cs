using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <summary>
        /// Groups the table's column definitions and holds no state, so each call creates a new set
        /// of builders from the given table.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns exactly 24 builders, one per column, in table order. No names appear here,
            /// so position is each column's only identity. Inserting, removing or reordering an
            /// entry shifts every later one and must be matched in the tuple's 24 type arguments.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineTableColumns(ColumnsBuilder table)
            {
                // A Guid is stored as its 36-character hyphenated text (32 hex digits plus 4
                // hyphens), so an ASCII collation suffices. With utf8mb4 a character can take 4
                // bytes. So varchar(256) may need 1,024 bytes, and 4,096 characters in TEXT up to
                // 16,384, within TEXT's 65,535-byte limit. datetime(6) keeps microseconds, so the
                // last digit of a .NET tick is lost.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
