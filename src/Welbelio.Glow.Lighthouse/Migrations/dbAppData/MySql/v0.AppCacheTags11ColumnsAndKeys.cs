using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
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
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildTagColumns(ColumnsBuilder table)
            {
                // The identity strategy lets MySQL assign the id on insert.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var cacheId = table.Column<long>(type: "bigint", nullable: false);
                // Both tag texts are nullable and use utf8mb4, so four-byte characters such as
                // emoji are stored intact.
                var first = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var second = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");

                // The argument order decides which builder fills each tuple slot, so reordering
                // changes what each slot refers to.
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, cacheId, first, second);
            }

            internal void AddTagKeys2(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags11", x => x.Id);
                // Cascade delete removes every tag row whose CacheId points at a deleted
                // AppCaches11 row, so tags never outlive their cache entry. AppCaches11 must
                // already exist when this key is added.
                table.ForeignKey(
                    name: "FK_AppCacheTags11_AppCaches11_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildCacheColumns4(ColumnsBuilder table)
            {
                // MySQL assigns c1 on insert. The other non-nullable columns need a value on every
                // insert, while c9 to c13 may be left null.
                var c1 = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                var c2 = table.Column<long>(type: "bigint", nullable: false);
                var c3 = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var c4 = table.Column<int>(type: "int", nullable: false);
                var c5 = table.Column<int>(type: "int", nullable: false);
                var c6 = table.Column<long>(type: "bigint", nullable: false);
                var c7 = table.Column<string>(type: "longtext", maxLength: 16777216, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                // 16777216 is 16 × 1024 × 1024, a 16 MiB cap, well below what longblob itself
                // allows.
                var c8 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true);
                var c9 = table.Column<long>(type: "bigint", nullable: true);
                var c10 = table.Column<int>(type: "int", nullable: true);
                var c11 = table.Column<int>(type: "int", nullable: true);
                var c12 = table.Column<long>(type: "bigint", nullable: true);
                var c13 = table.Column<long>(type: "bigint", nullable: true);
                var c14 = table.Column<long>(type: "bigint", nullable: false);
                // datetime(6) keeps microseconds, so two timestamps within the same second still
                // order correctly.
                var c15 = table.Column<DateTime>(type: "datetime(6)", nullable: false);
                var c16 = table.Column<DateTime>(type: "datetime(6)", nullable: false);

                return new OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    c1, c2, c3, c4, c5, c6, c7, c8, c9, c10, c11, c12, c13, c14, c15, c16);
            }
        }
    }
}
