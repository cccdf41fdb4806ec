using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the table's 24 column definitions in a fixed order from the given
            /// ColumnsBuilder; none of the calls passes a column name.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildAddColumns(ColumnsBuilder table)
            {
                // Each argument fills the tuple slot at the same position, so reordering,
                // inserting or removing a column shifts every later slot and must be matched in
                // the tuple's 24 type arguments and wherever the slots are read. A Guid is stored
                // as 36 ASCII characters (32 hex digits plus 4 hyphens), and the ascii collation
                // keeps it to one byte per character. The utf8mb4 string columns can take up to 4
                // bytes per character, so varchar(256) may need up to 1024 bytes. Value-type
                // columns are non-nullable except the three nullable bigint columns and the
                // trailing datetime(6), whose 6 gives microsecond precision.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(
                        type: "char(36)",
                        nullable: false,
                        collation: "ascii_general_ci"),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 4096,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<string>(
                        type: "varchar(32)",
                        maxLength: 32,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(
                        type: "varchar(32)",
                        maxLength: 32,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(
                        type: "TEXT",
                        maxLength: 2048,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<int>(
                        type: "int",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true),
                    table.Column<string>(
                        type: "longtext",
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<bool>(
                        type: "tinyint(1)",
                        nullable: false),
                    table.Column<bool>(
                        type: "tinyint(1)",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<string>(
                        type: "varchar(256)",
                        maxLength: 256,
                        nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: true),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<DateTime>(
                        type: "datetime(6)",
                        nullable: true));
            }
        }
    }
}
