using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns60(ColumnsBuilder table)
            {
                // A Guid is kept in its 36-character text form, which uses only hex digits and
                // hyphens, so an ascii collation is enough and costs one byte per character.
                var column1 = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci");
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<int>(type: "int", nullable: false);
                var column4 = table.Column<int>(type: "int", nullable: false);
                var column5 = table.Column<int>(type: "int", nullable: false);
                // TEXT holds up to 65535 bytes. At up to four bytes per utf8mb4 character, 4096
                // characters need at most 16384 bytes, which fits.
                var column6 = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column7 = table.Column<long>(type: "bigint", nullable: false);
                var column8 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column9 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column10 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column11 = table.Column<int>(type: "int", nullable: false);
                var column12 = table.Column<long>(type: "bigint", nullable: true);
                var column13 = table.Column<long>(type: "bigint", nullable: true);
                var column14 = table.Column<string>(type: "longtext", nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // MySQL stores a bool as tinyint(1). Both flags are required columns.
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

                // The tuple holds 24 columns by position: the 23 locals in order, then a nullable
                // datetime(6) built inline as the last slot. Adding, removing or reordering a
                // column shifts every later slot, so the type arguments and this argument list
                // must change together.
                return new ColumnBuilderTuple2<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16,
                    column17, column18, column19, column20, column21, column22, column23,
                    table.Column<DateTime>(type: "datetime(6)", nullable: true));
            }
        }
    }
}
