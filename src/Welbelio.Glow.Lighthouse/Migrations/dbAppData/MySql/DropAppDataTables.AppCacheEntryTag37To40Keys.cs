/*
 * Sets up the keys of four MySql join tables, AppCacheEntryTag37 through AppCacheEntryTag40, each
 * row linking one cache entry to one cache tag. Each Build method takes a CreateTableBuilder whose
 * column set is TagKeyColumns. It declares a composite primary key over CacheEntryId and
 * CacheTagId and adds two foreign keys that cascade deletes from the entries and tags tables with
 * the same number. The methods share no state and differ only in the numeric suffix of table and
 * constraint names.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using TagKeyColumns = global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql;
/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    private sealed partial class CacheEntryTagTables
    {
        /// <summary>
        /// The principal tables AppCacheEntries37 and AppCacheTags37 named below must have an Id
        /// column for these constraints to apply when the migration runs.
        /// </summary>
        internal void BuildAppCacheEntryTag37Table(CreateTableBuilder<TagKeyColumns> table)
        {
            // The key spans both columns, entry first, so each pair may appear once while either
            // id alone may repeat; for example, (5, 1) and (5, 2) can coexist but a second (5, 1)
            // is rejected.
            table.PrimaryKey("PK_AppCacheEntryTag37", x => new TagKeyColumns(x.CacheEntryId, x.CacheTagId));
            // Cascade makes deleting an entry row also delete all its tag links instead of failing
            // on them.
            table.ForeignKey(
                name: "FK_AppCacheEntryTag37_AppCacheEntries37_CacheEntryId",
                column: x => x.CacheEntryId,
                principalTable: "AppCacheEntries37",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            // Deleting a tag likewise removes its links to every entry, so with both cascades no
            // link row outlives either side.
            table.ForeignKey(
                name: "FK_AppCacheEntryTag37_AppCacheTags37_CacheTagId",
                column: x => x.CacheTagId,
                principalTable: "AppCacheTags37",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Matches the table-37 method but targets the table-38 entries and tags.
        /// </summary>
        internal void BuildAppCacheEntryTag38Table(CreateTableBuilder<TagKeyColumns> table)
        {
            table.PrimaryKey("PK_AppCacheEntryTag38", x => new TagKeyColumns(x.CacheEntryId, x.CacheTagId));
            table.ForeignKey(
                name: "FK_AppCacheEntryTag38_AppCacheEntries38_CacheEntryId",
                column: x => x.CacheEntryId,
                principalTable: "AppCacheEntries38",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppCacheEntryTag38_AppCacheTags38_CacheTagId",
                column: x => x.CacheTagId,
                principalTable: "AppCacheTags38",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Matches the table-37 method but targets the table-39 entries and tags.
        /// </summary>
        internal void BuildAppCacheEntryTag39Table(CreateTableBuilder<TagKeyColumns> table)
        {
            table.PrimaryKey("PK_AppCacheEntryTag39", x => new TagKeyColumns(x.CacheEntryId, x.CacheTagId));
            table.ForeignKey(
                name: "FK_AppCacheEntryTag39_AppCacheEntries39_CacheEntryId",
                column: x => x.CacheEntryId,
                principalTable: "AppCacheEntries39",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppCacheEntryTag39_AppCacheTags39_CacheTagId",
                column: x => x.CacheTagId,
                principalTable: "AppCacheTags39",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Matches the table-37 method but targets the table-40 entries and tags.
        /// </summary>
        internal void BuildAppCacheEntryTag40Table(CreateTableBuilder<TagKeyColumns> table)
        {
            table.PrimaryKey("PK_AppCacheEntryTag40", x => new TagKeyColumns(x.CacheEntryId, x.CacheTagId));
            table.ForeignKey(
                name: "FK_AppCacheEntryTag40_AppCacheEntries40_CacheEntryId",
                column: x => x.CacheEntryId,
                principalTable: "AppCacheEntries40",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppCacheEntryTag40_AppCacheTags40_CacheTagId",
                column: x => x.CacheTagId,
                principalTable: "AppCacheTags40",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
