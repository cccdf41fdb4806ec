using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

/// <inheritdoc />
public partial class v0 : Migration
{
    /// <summary>
    /// Holds the column set for this migration's device data table, kept apart from the table
    /// creation itself.
    /// </summary>
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Returns thirty column builders in one tuple. Each position stands for one column. Every
        /// element has the same type, so the compiler cannot catch two columns swapped or left out;
        /// only the count of thirty is checked.
        /// </summary>
        internal OperationBuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns_v0_44(ColumnsBuilder table)
        {
            // Column order here is the tuple's positional order, so inserting or moving an entry
            // shifts every later position. The Guid column is char(36), the hyphenated text form
            // (32 hex digits plus 4 hyphens), so ascii_general_ci is enough and matching ignores
            // case. The longblob limit 16777216 is 2^24 bytes, i.e. 16 MiB. String columns carry
            // utf8mb4 so any Unicode character, including 4-byte ones, can be stored. All int and
            // bigint columns are non-nullable except the 26th and 30th, both bigint; every string
            // and byte[] column is nullable.
            return new OperationBuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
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
                table.Column<int>(
                    type: "int",
                    nullable: false),
                table.Column<long>(
                    type: "bigint",
                    nullable: false),
                table.Column<string>(
                    type: "TEXT",
                    maxLength: 4096,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<byte[]>(
                    type: "longblob",
                    maxLength: 16777216,
                    nullable: true),
                table.Column<int>(
                    type: "int",
                    nullable: false),
                table.Column<byte[]>(
                    type: "longblob",
                    maxLength: 16777216,
                    nullable: true),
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
                table.Column<int>(
                    type: "int",
                    nullable: false),
                table.Column<string>(
                    type: "varchar(1024)",
                    maxLength: 1024,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<int>(
                    type: "int",
                    nullable: false),
                table.Column<string>(
                    type: "longtext",
                    maxLength: 262144,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(
                    type: "longtext",
                    maxLength: 262144,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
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
                    type: "varchar(1024)",
                    maxLength: 1024,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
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
                table.Column<long>(
                    type: "bigint",
                    nullable: true));
        }
    }
}
