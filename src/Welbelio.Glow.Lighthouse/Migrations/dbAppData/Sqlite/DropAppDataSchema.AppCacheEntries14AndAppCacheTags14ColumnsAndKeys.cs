/*
 * Defines SQLite table pieces for a migration that creates cache entry and tag tables. One method
 * builds four column definitions; two others set a primary key and a foreign key on Id and
 * CacheId. Each constraint method needs a CreateTableBuilder whose column tuple exposes Id and
 * CacheId.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddEntriesConstraints(CreateTableBuilder<OperationBuilderTuple3<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppCacheEntries14", x => x.Id);
                // Cascade delete means removing an AppCaches14 row also removes the entry rows
                // whose CacheId points to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntries14_AppCaches14_CacheId",
                    column: x => x.CacheId,
                    principalTable: "AppCaches14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp> BuildEntriesColumns(ColumnsBuilder table)
            {
                // The tuple's order fixes the column order. The first is the autoincrementing
                // INTEGER key, then a required INTEGER, then two nullable TEXT columns capped at
                // 16384 characters.
                return new BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void AddTagsConstraints(CreateTableBuilder<BuilderTuple4<ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppCacheTags14", x => x.Id);
                // This mirrors the entries foreign key, so deleting an AppCaches14 row also
                // deletes its tag rows.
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
