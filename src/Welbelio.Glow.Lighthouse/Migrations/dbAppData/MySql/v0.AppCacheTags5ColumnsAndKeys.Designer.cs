using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> CreateTagColumns(ColumnsBuilder table)
            {
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var cacheId = table.Column<long>(type: "bigint", nullable: false);
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(id, cacheId, firstText, secondText);
            }

            internal void ConfigureTagKeys4(CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheTags5", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppCacheTags5_AppCaches5_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches5",
                    principalColumn: "Id",
                    principalSchema: null,
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> CreateEntryColumns(ColumnsBuilder table)
            {
                var column1 = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var column2 = table.Column<long>(type: "bigint", nullable: false);
                var column3 = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column4 = table.Column<int>(type: "int", nullable: false);
                var column5 = table.Column<int>(type: "int", nullable: false);
                var column6 = table.Column<long>(type: "bigint", nullable: false);
                var column7 = table.Column<string>(type: "longtext", maxLength: 16777216, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var column8 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var column9 = table.Column<long>(type: "bigint", nullable: true);
                var column10 = table.Column<int>(type: "int", nullable: true);
                var column11 = table.Column<int>(type: "int", nullable: true);
                var column12 = table.Column<long>(type: "bigint", nullable: true);
                var column13 = table.Column<long>(type: "bigint", nullable: true);
                var column14 = table.Column<long>(type: "bigint", nullable: false);
                var column15 = table.Column<DateTime>(type: "datetime(6)", nullable: false);
                var column16 = table.Column<DateTime>(type: "datetime(6)", nullable: false);
                return new OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16);
            }
        }
    }
}
