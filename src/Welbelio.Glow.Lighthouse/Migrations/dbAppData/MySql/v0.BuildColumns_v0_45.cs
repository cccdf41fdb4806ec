using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns_v0_45(ColumnsBuilder table)
            {
                // A GUID's standard text form is 32 hex digits plus 4 hyphens, 36 characters.
                // ASCII keeps it at one byte per character, so 36 bytes, and the case-insensitive
                // collation treats upper- and lower-case hex as equal.
                var column1 = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci");
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<int>(type: "int", nullable: false);
                var column4 = table.Column<int>(type: "int", nullable: false);
                var column5 = table.Column<int>(type: "int", nullable: false);
                var column6 = table.Column<int>(type: "int", nullable: false);
                var column7 = table.Column<long>(type: "bigint", nullable: false);
                // utf8mb4 stores the full Unicode range, including four-byte characters, at up to
                // four bytes per character.
                var column8 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // 16777216 bytes is 2^24, or 16 MiB.
                var column9 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var column10 = table.Column<int>(type: "int", nullable: false);
                var column11 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var column12 = table.Column<long>(type: "bigint", nullable: false);
                var column13 = table.Column<int>(type: "int", nullable: false);
                var column14 = table.Column<int>(type: "int", nullable: false);
                var column15 = table.Column<int>(type: "int", nullable: false);
                var column16 = table.Column<int>(type: "int", nullable: false);
                // At four bytes per character, 1024 characters can take up to 4096 bytes.
                var column17 = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column18 = table.Column<int>(type: "int", nullable: false);
                // 262144 characters is 2^18, or 256 Ki.
                var column19 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column20 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // 32 characters at up to four bytes each is at most 128 bytes.
                var column21 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column22 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column23 = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column24 = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column25 = table.Column<long>(type: "bigint", nullable: false);
                // This bigint, like column30, accepts NULL, unlike the other bigint columns, so
                // readers must handle a missing value.
                var column26 = table.Column<long>(type: "bigint", nullable: true);
                var column27 = table.Column<long>(type: "bigint", nullable: false);
                var column28 = table.Column<long>(type: "bigint", nullable: false);
                var column29 = table.Column<long>(type: "bigint", nullable: false);
                var column30 = table.Column<long>(type: "bigint", nullable: true);

                // Arguments must stay in the same order as column1 to column30, since position
                // alone ties each definition to its tuple slot.
                return new(
                    column1, column2, column3, column4, column5,
                    column6, column7, column8, column9, column10,
                    column11, column12, column13, column14, column15,
                    column16, column17, column18, column19, column20,
                    column21, column22, column23, column24, column25,
                    column26, column27, column28, column29, column30);
            }
        }
    }
}
