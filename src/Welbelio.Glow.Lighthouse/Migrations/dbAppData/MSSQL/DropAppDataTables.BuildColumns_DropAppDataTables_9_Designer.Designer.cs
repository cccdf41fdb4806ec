using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal OperationBuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildColumns_DropAppDataTables_9_Designer(ColumnsBuilder table)
            {
                var column1 = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<int>(type: "int", nullable: false);
                var column4 = table.Column<int>(type: "int", nullable: false);
                var column5 = table.Column<int>(type: "int", nullable: false);
                var column6 = table.Column<int>(type: "int", nullable: false);
                var column7 = table.Column<long>(type: "bigint", nullable: false);
                var column8 = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true);
                var column9 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column10 = table.Column<int>(type: "int", nullable: false);
                var column11 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var column12 = table.Column<long>(type: "bigint", nullable: false);
                var column13 = table.Column<int>(type: "int", nullable: false);
                var column14 = table.Column<int>(type: "int", nullable: false);
                var column15 = table.Column<int>(type: "int", nullable: false);
                var column16 = table.Column<int>(type: "int", nullable: false);
                var column17 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var column18 = table.Column<int>(type: "int", nullable: false);
                var column19 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var column20 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var column21 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column22 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var column23 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var column24 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true);
                var column25 = table.Column<long>(type: "bigint", nullable: false);
                var column26 = table.Column<long>(type: "bigint", nullable: true);
                var column27 = table.Column<long>(type: "bigint", nullable: false);
                var column28 = table.Column<long>(type: "bigint", nullable: false);
                var column29 = table.Column<long>(type: "bigint", nullable: false);
                var column30 = table.Column<long>(type: "bigint", nullable: true);

                return new OperationBuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    column1, column2, column3, column4, column5, column6, column7, column8, column9, column10,
                    column11, column12, column13, column14, column15, column16, column17, column18, column19, column20,
                    column21, column22, column23, column24, column25, column26, column27, column28, column29, column30);
            }
        }
    }
}
