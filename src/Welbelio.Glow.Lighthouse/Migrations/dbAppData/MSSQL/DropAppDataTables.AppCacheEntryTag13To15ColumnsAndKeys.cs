/*
 * Helpers for the DropAppDataTables migration that describe the link tables joining cache entries
 * to cache tags, in generations 13, 14 and 15. Each generation has a columns method, which returns
 * an EntryTagKey holding two non-null bigint columns, and a keys method, which receives the
 * CreateTableBuilder typed by that same EntryTagKey. In EF Core's CreateTable, the columns lambda
 * runs first and the constraints lambda then uses its result, so each pair must be used together
 * with matching numbers.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Both columns are declared alike, so what tells them apart is only the order in which
            /// EntryTagKey's constructor takes them.
            /// </summary>
            internal EntryTagKey BuildColumns132(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// The names, principal tables and generation suffix must stay consistent, because EF
            /// Core writes them into the SQL as given.
            /// </summary>
            internal void BuildKeys13(CreateTableBuilder<EntryTagKey> table)
            {
                // With a composite key on CacheEntryId and CacheTagId, a given entry can be linked
                // to the same tag only once.
                table.PrimaryKey("PK_AppCacheEntryTag13", x => new { x.CacheEntryId, x.CacheTagId });
                // With Cascade, deleting a row from AppCacheEntries13 also deletes its link rows.
                // That table must already exist when this one is created.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag13_AppCacheEntries13_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The same rule applies from the tag side: deleting a tag removes every link that
                // points to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag13_AppCacheTags13_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same shape as BuildColumns132, for generation 14.
            /// </summary>
            internal EntryTagKey BuildColumns142(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Same as BuildKeys13, but every name and principal table uses the suffix 14.
            /// </summary>
            internal void BuildKeys14(CreateTableBuilder<EntryTagKey> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag14", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag14_AppCacheEntries14_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag14_AppCacheTags14_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same shape as the earlier columns methods, for generation 15.
            /// </summary>
            internal EntryTagKey BuildColumns152(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Same as BuildKeys13, but every name and principal table uses the suffix 15.
            /// </summary>
            internal void BuildKeys15(CreateTableBuilder<EntryTagKey> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag15", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag15_AppCacheEntries15_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag15_AppCacheTags15_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same two bigint columns, with no generation number and no keys method of
            /// its own in this class.
            /// </summary>
            internal EntryTagKey BuildTrailingColumns(ColumnsBuilder table)
            {
                return new EntryTagKey(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
