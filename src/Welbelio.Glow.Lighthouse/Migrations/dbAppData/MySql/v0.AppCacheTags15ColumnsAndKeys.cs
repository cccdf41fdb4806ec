using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineLeadingColumns(ColumnsBuilder table)
            {
                // MySQL assigns this value on insert as an auto-increment identity, so callers do
                // not supply it.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                // Every tag must point at a cache row, so this column is required with no default.
                var cacheId = table.Column<long>(type: "bigint", nullable: false);
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, cacheId, firstText, secondText);
            }

            internal void AddConstraints(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags15", x => x.Id);
                // Deleting a row in AppCaches15 also deletes every tag row that references it, so
                // tags never outlive their cache entry. Changes to the parent Id are not carried
                // over to CacheId. AppCaches15 must already exist when this table is created.
                table.ForeignKey(
                    name: "FK_AppCacheTags15_AppCaches15_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches15",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAllColumns(ColumnsBuilder table)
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
                // 16777216 bytes is 16 × 1024 × 1024, which is 16 MiB. That limit is recorded
                // alongside a longblob column type.
                var column8 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                // Columns 9 through 13 are nullable, so rows may leave them unset. The int and
                // bigint columns declared above them have no default and must always be given a
                // value.
                var column9 = table.Column<long>(type: "bigint", nullable: true);
                var column10 = table.Column<int>(type: "int", nullable: true);
                var column11 = table.Column<int>(type: "int", nullable: true);
                var column12 = table.Column<long>(type: "bigint", nullable: true);
                var column13 = table.Column<long>(type: "bigint", nullable: true);
                var column14 = table.Column<long>(type: "bigint", nullable: false);
                // datetime(6) stores microseconds. A DateTime carries 100-nanosecond ticks, so the
                // last decimal digit is dropped when a value is saved.
                var column15 = table.Column<DateTime>(type: "datetime(6)", nullable: false);
                var column16 = table.Column<DateTime>(type: "datetime(6)", nullable: false);
                // The columns are passed in the same order they are declared. Consumers of the
                // tuple rely on that position, so keep the two lists aligned.
                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    column1, column2, column3, column4, column5, column6, column7, column8,
                    column9, column10, column11, column12, column13, column14, column15, column16);
            }
        }
    }
}
