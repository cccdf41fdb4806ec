#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable 105
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;
using TagColumns = EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal TagColumns BuildTagColumnsFirst(ColumnsBuilder table)
            {
                // Both ids are required bigint columns. MySQL needs a foreign key column's type to
                // match the Id column it references, so these must stay in step with those Id
                // types.
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Sets up link table 26. Tables 27 and 28 follow the same pattern with their own
            /// names.
            /// </summary>
            internal void ConfigureTagTable26(CreateTableBuilder<TagColumns> table)
            {
                // The composite key makes each entry-tag pair unique, so linking the same tag to
                // an entry twice fails as a duplicate key.
                table.PrimaryKey("PK_AppCacheEntryTag26", x => new { x.CacheEntryId, x.CacheTagId });
                // Cascade deletes an entry's link rows along with the entry, so no link can point
                // at a missing entry. AppCacheEntries26 must exist before this table is created.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag26_AppCacheEntries26_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag likewise removes all of its links. AppCacheTags26 must exist
                // before this table is created.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag26_AppCacheTags26_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags26",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal TagColumns BuildTagColumnsSecond(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void ConfigureTagTable27(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag27", x => new { x.CacheEntryId, x.CacheTagId });
                // Constraint names carry the table number because MySQL requires foreign key names
                // to be unique across the whole database.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag27_AppCacheEntries27_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag27_AppCacheTags27_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal TagColumns BuildTagColumnsThird(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void ConfigureTagTable28(CreateTableBuilder<TagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag28", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag28_AppCacheEntries28_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal TagColumns BuildTagColumnsFourth(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
