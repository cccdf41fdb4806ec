using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{

    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The 18 type arguments must match the 18 builders passed at the return.
            /// </summary>
            internal global::MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                             AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                             AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildColumns71(ColumnsBuilder table)
            {
                // IdentityColumn makes this bigint AUTO_INCREMENT, so MySQL fills the value and
                // inserts leave it out.
                var c01 = table.Column<long>(type: "bigint", nullable: false)
                               .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                // A Guid is stored as 36 characters of text (32 hex digits plus 4 hyphens), and
                // the ascii collation keeps each character to one byte.
                var c02 = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci");
                var c03 = table.Column<int>(type: "int", nullable: false);
                var c04 = table.Column<int>(type: "int", nullable: false);
                // A bool maps to tinyint(1), holding 0 or 1.
                var c05 = table.Column<bool>(type: "tinyint(1)", nullable: false);
                var c06 = table.Column<int>(type: "int", nullable: false);
                var c07 = table.Column<int>(type: "int", nullable: false);
                var c08 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                               .Annotation("MySql:CharSet", "utf8mb4");
                var c09 = table.Column<int>(type: "int", nullable: false);
                // The explicit TEXT type sets the column in the DDL, so maxLength is not part of
                // it.
                var c10 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                               .Annotation("MySql:CharSet", "utf8mb4");
                var c11 = table.Column<int>(type: "int", nullable: false);
                var c12 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                               .Annotation("MySql:CharSet", "utf8mb4");
                var c13 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                               .Annotation("MySql:CharSet", "utf8mb4");
                // 16777216 is 16 MiB, well under what longblob can hold.
                var c14 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var c15 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var c16 = table.Column<int>(type: "int", nullable: false);
                var c17 = table.Column<long>(type: "bigint", nullable: false);
                var c18 = table.Column<long>(type: "bigint", nullable: false);

                // Arguments follow declaration order c01 to c18, so swapping two would put a
                // builder in another slot of the row.
                return new global::MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                                   AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                                                   AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    c01, c02, c03, c04, c05, c06, c07, c08, c09, c10, c11, c12, c13, c14, c15, c16, c17, c18);
            }
        }
    }
}
