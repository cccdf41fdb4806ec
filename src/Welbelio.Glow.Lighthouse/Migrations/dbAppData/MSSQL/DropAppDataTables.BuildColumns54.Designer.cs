using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Pomelo.EntityFrameworkCore.MySql.Storage.Internal;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildColumns54(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1");
                var guid = table.Column<Guid>(type: "uniqueidentifier", nullable: false);
                var int1 = table.Column<int>(type: "int", nullable: false);
                var int2 = table.Column<int>(type: "int", nullable: false);
                var flag = table.Column<bool>(type: "bit", nullable: false);
                var int3 = table.Column<int>(type: "int", nullable: false);
                var int4 = table.Column<int>(type: "int", nullable: false);
                var shortText = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true);
                var int5 = table.Column<int>(type: "int", nullable: false);
                var mediumText = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true);
                var int6 = table.Column<int>(type: "int", nullable: false);
                var longText1 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var longText2 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true);
                var data1 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var data2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true);
                var int7 = table.Column<int>(type: "int", nullable: false);
                var long1 = table.Column<long>(type: "bigint", nullable: false);
                var long2 = table.Column<long>(type: "bigint", nullable: false);

                return new MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    id, guid, int1, int2, flag, int3, int4, shortText, int5, mediumText, int6, longText1, longText2, data1, data2, int7, long1, long2);
            }
        }
    }
}
