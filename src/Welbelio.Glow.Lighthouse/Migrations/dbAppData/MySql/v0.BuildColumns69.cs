#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns69(ColumnsBuilder table)
            {
                // The IdentityColumn annotation makes Pomelo emit AUTO_INCREMENT, so the database
                // assigns this value on insert.
                var column1 = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);

                // Pomelo stores a Guid as its 36-character text form (32 hex digits plus 4
                // hyphens). With ascii_general_ci each character takes one byte, so the value
                // always fills exactly 36 bytes.
                var column2 = table.Column<Guid>(
                    type: "char(36)",
                    nullable: false,
                    collation: "ascii_general_ci");

                var column3 = table.Column<int>(type: "int", nullable: false);

                var column4 = table.Column<int>(type: "int", nullable: false);

                var column5 = table.Column<bool>(type: "tinyint(1)", nullable: false);

                var column6 = table.Column<int>(type: "int", nullable: false);

                var column7 = table.Column<int>(type: "int", nullable: false);

                // Under utf8mb4, 32 characters can take up to 128 bytes.
                var column8 = table.Column<string>(
                    type: "varchar(32)",
                    maxLength: 32,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");

                var column9 = table.Column<int>(type: "int", nullable: false);

                // Under utf8mb4 a character can take 4 bytes, so 1024 characters need at most 4096
                // bytes, well inside TEXT's 65535-byte limit.
                var column10 = table.Column<string>(
                    type: "TEXT",
                    maxLength: 1024,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");

                var column11 = table.Column<int>(type: "int", nullable: false);

                var column12 = table.Column<string>(
                    type: "longtext",
                    maxLength: 262144,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");

                var column13 = table.Column<string>(
                    type: "longtext",
                    maxLength: 262144,
                    nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");

                // longblob can hold up to 4 GiB. The 16777216 (16 MiB) maxLength is model metadata
                // and is not enforced by this column type.
                var column14 = table.Column<byte[]>(
                    type: "longblob",
                    maxLength: 16777216,
                    nullable: true);

                var column15 = table.Column<byte[]>(
                    type: "longblob",
                    maxLength: 16777216,
                    nullable: true);

                var column16 = table.Column<int>(type: "int", nullable: false);

                var column17 = table.Column<long>(type: "bigint", nullable: false);

                var column18 = table.Column<long>(type: "bigint", nullable: false);

                // Every slot has the same ColumnBuilder type, so the compiler cannot catch two
                // swapped arguments. This order alone decides which column lands in which slot.
                return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    column1, column2, column3, column4, column5, column6, column7, column8, column9,
                    column10, column11, column12, column13, column14, column15, column16, column17, column18);
            }
        }
    }
}
