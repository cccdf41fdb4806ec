/*
 * Sets up the keys for four cache entry-to-tag link tables, numbered 41 to 44, while they are
 * being created in an Entity Framework Core migration. Each method receives the table builder,
 * whose column object exposes CacheEntryId and CacheTagId. It adds a composite primary key over
 * that pair and two cascading foreign keys to the entries and tags tables that carry the same
 * number. The four methods differ only in that number, so a change to one usually belongs in all
 * four.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#pragma warning disable CA1861 // Avoid constant arrays as arguments

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Keys the 41 link table. The builder's columns must include CacheEntryId and
            /// CacheTagId. The principal tables AppCacheEntries41 and AppCacheTags41 must exist,
            /// with an Id column, when this table is created.
            /// </summary>
            internal void AddCacheEntryTag41Keys(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The composite key lets each entry-tag pair appear only once. For example, (5, 7)
                // and (5, 8) are both allowed, but a second (5, 7) is rejected.
                table.PrimaryKey("PK_AppCacheEntryTag41", x => new { x.CacheEntryId, x.CacheTagId });
                // With cascade delete, removing the entry with Id 5 also deletes every link row
                // whose CacheEntryId is 5.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag41_AppCacheEntries41_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Removing a tag likewise deletes its link rows, so no row points at a missing
                // tag.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag41_AppCacheTags41_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the 41 method, but every constraint name and principal table ends in
            /// 42.
            /// </summary>
            internal void AddCacheEntryTag42Keys(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag42", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag42_AppCacheEntries42_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag42_AppCacheTags42_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout, with 43 in every constraint and principal table name.
            /// </summary>
            internal void AddCacheEntryTag43Keys(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag43", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag43_AppCacheEntries43_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag43_AppCacheTags43_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout, with 44 in every constraint and principal table name.
            /// </summary>
            internal void AddCacheEntryTag44Keys(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag44", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag44_AppCacheEntries44_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Constraint names must be unique in the database, which is why each one carries
                // its table number.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag44_AppCacheTags44_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
