#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable CA1861 // Avoid constant arrays as arguments

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateCacheEntriesTable(CreateTableBuilder<OperationBuilderTuple3<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries14", x => x.Id);
                // Deleting a row in AppCaches14 also deletes its cache entries, and each entry's
                // CacheId must match an existing AppCaches14 Id.
                table.ForeignKey(
                    name: "FK_AppCacheEntries14_AppCaches14_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the four tag table columns and returns them in the order id, cache id, then
            /// the two text columns.
            /// </summary>
            internal BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineCacheColumns4(ColumnsBuilder table)
            {
                // MySQL generates this key on insert as an auto-increment column, so inserts need
                // not supply Id.
                var id = table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
                // Not nullable, so every tag row must name its parent cache.
                var cacheId = table.Column<long>(type: "bigint", nullable: false);
                // The utf8mb4 character set lets these columns hold any Unicode text, including
                // four-byte characters, and null is allowed.
                var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    .Annotation("MySql:CharSet", "utf8mb4");
                return new BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, cacheId, firstText, secondText);
            }

            internal void CreateCacheTagsTable(CreateTableBuilder<BuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppCacheTags14", x => x.Id);
                // Tags follow the same cascade rule, so removing a cache removes its tags with it.
                table.ForeignKey(
                    name: "FK_AppCacheTags14_AppCaches14_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
