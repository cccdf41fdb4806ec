using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void
            CreateEntriesTable(CreateTableBuilder<global::OperationBuilderTuple3<OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>>> table)
            {
                // The primary key and the foreign key pick their columns through members of the
                // column object, so those members must exist on the table's column set.
                table.PrimaryKey("PK_AppCacheEntries12", x => x.Id);
                // Cascade: deleting a row of AppCaches12 deletes every entry whose CacheId points
                // to it, so no entry outlives its cache.
                table.ForeignKey(
                name: "FK_AppCacheEntries12_AppCaches12_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches12",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns four column definitions in a fixed order; the tuple is positional, so
            /// reordering the arguments changes which slot each builder lands in.
            /// </summary>
            internal global::BuilderTuple4<OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>>
            DefineEntryColumns2(ColumnsBuilder table)
            {
                // The first column is auto-increment; MySQL allows one such column per table, and
                // it must be part of a key. The two text columns are nullable and stored as
                // utf8mb4.
                return
                new global::BuilderTuple4<OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>>
                (
                table.Column<long>(type: "bigint", nullable: false).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
                table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void
            CreateTagsTable(CreateTableBuilder<global::BuilderTuple4<OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>,
            OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheTags12", x => x.Id);
                // Same cascade for tags: removing a cache removes its tags.
                table.ForeignKey(
                name: "FK_AppCacheTags12_AppCaches12_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches12",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
