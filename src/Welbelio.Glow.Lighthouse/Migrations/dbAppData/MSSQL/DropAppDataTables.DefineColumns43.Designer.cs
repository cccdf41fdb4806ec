using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal global::MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp> DefineColumns43(ColumnsBuilder table)
            {
                ColumnOp idColumn = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                ColumnOp guidColumn = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                ColumnOp intColumn1 = table.Column<int>(type: "int", nullable: false);
                ColumnOp intColumn2 = table.Column<int>(type: "int", nullable: false);
                ColumnOp bitColumn = table.Column<bool>(type: "bit", nullable: false);
                ColumnOp intColumn3 = table.Column<int>(type: "int", nullable: false);
                ColumnOp intColumn4 = table.Column<int>(type: "int", nullable: false);
                ColumnOp shortText = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                ColumnOp intColumn5 = table.Column<int>(type: "int", nullable: false);
                ColumnOp mediumText = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                ColumnOp intColumn6 = table.Column<int>(type: "int", nullable: false);
                ColumnOp longText1 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                ColumnOp longText2 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                ColumnOp blob1 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                ColumnOp blob2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                ColumnOp intColumn7 = table.Column<int>(type: "int", nullable: false);
                ColumnOp bigintColumn1 = table.Column<long>(type: "bigint", nullable: false);
                ColumnOp bigintColumn2 = table.Column<long>(type: "bigint", nullable: false);

                return new global::MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    idColumn, guidColumn, intColumn1, intColumn2, bitColumn, intColumn3, intColumn4, shortText, intColumn5,
                    mediumText, intColumn6, longText1, longText2, blob1, blob2, intColumn7, bigintColumn1, bigintColumn2);
            }
        }
    }
}
