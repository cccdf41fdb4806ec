using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using AppCacheEntryColumns = global::OperationBuilderTuple3<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal AppCacheEntryColumns DefineColumns25(ColumnsBuilder table)
            {
                return new AppCacheEntryColumns(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<int>(type: "int", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<int>(type: "int", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: true),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false),
                    table.Column<DateTime>(type: "datetime2", nullable: false));
            }

            internal void ConfigureKeys3(CreateTableBuilder<AppCacheEntryColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntries46", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppCacheEntries46_AppCaches46_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
