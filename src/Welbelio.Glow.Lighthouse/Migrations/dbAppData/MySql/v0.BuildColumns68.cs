using System;
using Microsoft.EntityFrameworkCore.Metadata;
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
            /// Builds the 24 column builders for one table; tuple position is the only link between
            /// a builder and its column, so inserting or reordering one shifts every later column.
            /// </summary>
            internal ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns68(ColumnsBuilder table)
            {
                // The Guid is stored as 36-character text; ascii collation suits it because that
                // text holds only hex digits and hyphens, one byte each, versus up to 144 bytes
                // under utf8mb4.
                var column01 = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci");
                var column02 = table.Column<long>(type: "bigint", nullable: false);
                var column03 = table.Column<int>(type: "int", nullable: false);
                var column04 = table.Column<int>(type: "int", nullable: false);
                var column05 = table.Column<int>(type: "int", nullable: false);
                // TEXT holds at most 65,535 bytes; 4096 utf8mb4 characters need up to 16,384, so
                // the limit fits, though the TEXT type does not enforce it.
                var column06 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column07 = table.Column<long>(type: "bigint", nullable: false);
                // varchar counts characters, so 32 utf8mb4 characters take up to 128 bytes.
                var column08 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column09 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column10 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column11 = table.Column<int>(type: "int", nullable: false);
                var column12 = table.Column<long>(type: "bigint", nullable: true);
                var column13 = table.Column<long>(type: "bigint", nullable: true);
                // longtext carries no length limit, unlike the other text columns.
                var column14 = table.Column<string>(type: "longtext", nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // tinyint(1) is the MySQL form of a bool, holding 0 or 1.
                var column15 = table.Column<bool>(type: "tinyint(1)", nullable: false);
                var column16 = table.Column<bool>(type: "tinyint(1)", nullable: false);
                var column17 = table.Column<long>(type: "bigint", nullable: false);
                var column18 = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column19 = table.Column<long>(type: "bigint", nullable: false);
                var column20 = table.Column<long>(type: "bigint", nullable: true);
                var column21 = table.Column<long>(type: "bigint", nullable: false);
                var column22 = table.Column<long>(type: "bigint", nullable: false);
                var column23 = table.Column<long>(type: "bigint", nullable: false);

                // The last column is a nullable datetime(6), keeping microseconds.
                return new ColumnBuilderTuple2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    column01, column02, column03, column04, column05, column06, column07, column08,
                    column09, column10, column11, column12, column13, column14, column15, column16,
                    column17, column18, column19, column20, column21, column22, column23,
                    table.Column<DateTime>(type: "datetime(6)", nullable: true));
            }
        }
    }
}
