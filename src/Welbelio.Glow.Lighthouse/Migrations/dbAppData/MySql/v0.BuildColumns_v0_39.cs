using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

public partial class v0 : Migration
{
    /// <summary>
    /// Holds the table's column layout as builders made from the ColumnsBuilder passed in; it keeps
    /// no state of its own.
    /// </summary>
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// No column is named here, so each builder is known only by its position. The thirty type
        /// arguments must match the thirty builders below one for one, and reordering them changes
        /// which column a caller gets at a given slot.
        /// </summary>
        internal global::OperationBuilderTuple4<
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns_v0_39(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
        {
            // The Guid is stored as text: 32 hex digits plus 4 hyphens gives char(36), and ascii
            // fits those characters in one byte each. utf8mb4 takes up to 4 bytes per character,
            // so varchar(1024) may need 4096 bytes. The longblob type alone allows far more than
            // 16777216 bytes (16 MiB), so that bound comes only from maxLength. Only the string,
            // byte[] and two bigint columns are nullable; every int and the remaining bigint
            // columns require a value.
            return new global::OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                table.Column<int>(type: "int", nullable: false),
                table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<int>(type: "int", nullable: false),
                table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: true),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<long>(type: "bigint", nullable: true));
        }
    }
}
