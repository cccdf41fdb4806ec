/*
 * Sets up the keys of four join tables that link cache entries to cache tags, one for each numeric
 * suffix from 41 to 44. Each method takes a table builder whose column type exposes CacheEntryId
 * and CacheTagId. It adds a composite primary key over both columns and two foreign keys to the Id
 * columns of the entries and tags tables with the same suffix. Both foreign keys cascade, so
 * deleting an entry or a tag removes its link rows. The methods share no state, so they can be
 * called in any order.
 */
#pragma warning disable CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Welbelio.Glow.Lighthouse.AppDataDatabase.Model;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// Changes only the builder it is given. Both foreign keys point at AppCacheEntries41
            /// and AppCacheTags41, so those tables need an Id column when these constraints reach
            /// the database.
            /// </summary>
            internal void AddEntryTagJoin41(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key is the pair (entry, tag), so each entry can carry a given tag only once,
                // and inserting the same pair again fails on this key.
                table.PrimaryKey("PK_AppCacheEntryTag41", x => new { x.CacheEntryId, x.CacheTagId });
                // For example, deleting entry 7 from AppCacheEntries41 also deletes every row here
                // whose CacheEntryId is 7, whatever its tag.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag41_AppCacheEntries41_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The same cascade applies from the tag side, so a link row goes away when either
                // end is deleted.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag41_AppCacheTags41_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same shape as AddEntryTagJoin41, with every constraint name and principal table
            /// moved to suffix 42, so a row here can only reference entries and tags that carry
            /// suffix 42.
            /// </summary>
            internal void AddEntryTagJoin42(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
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
            /// Suffix 43 version of the same setup. Its constraint names and principal tables must
            /// all carry 43 to stay consistent with one another.
            /// </summary>
            internal void AddEntryTagJoin43(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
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
            /// To add another suffix, copy this method and change all three constraint names and
            /// both principal tables together. A primary key name left at 44 would clash with the
            /// one declared here.
            /// </summary>
            internal void AddEntryTagJoin44(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag44", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag44_AppCacheEntries44_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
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
