#pragma warning disable CS1591
#pragma warning disable CS8073
#pragma warning disable CS8604
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;

using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

/// <inheritdoc />
public partial class v0 : Migration
{
    private sealed partial class ColumnDefinitions
    {
        internal void BuildCacheEntriesTable4(CreateTableBuilder<OperationBuilderTuple3<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
        {
            table.PrimaryKey("PK_AppCacheEntries23", x => x.Id);
            // Cascade delete: removing a row from AppCaches23 also removes every entry whose
            // CacheId points at it, so entries never outlive their cache.
            table.ForeignKey(
                name: "FK_AppCacheEntries23_AppCaches23_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches23",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation> DefineCacheColumns5(ColumnsBuilder table)
        {
            // IdentityColumn makes MySQL generate Id with AUTO_INCREMENT, so inserts leave it
            // unset.
            var id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn);
            // Not nullable, so every row must point at an existing cache through the foreign key.
            var cacheId = table.Column<long>(type: "bigint", nullable: false);
            // utf8mb4 stores characters of up to four bytes. Both text columns accept null.
            var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");
            var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4");
            return new BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>(id, cacheId, firstText, secondText);
        }

        internal void BuildCacheTagsTable4(CreateTableBuilder<BuilderTuple4<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
        {
            table.PrimaryKey("PK_AppCacheTags23", x => x.Id);
            // Same cascade as for entries: deleting a cache also deletes its tags.
            table.ForeignKey(
                name: "FK_AppCacheTags23_AppCaches23_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches23",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
