/*
 * Builds the schema pieces for the link tables that join cache entries to cache tags in the
 * numbered sets 3 and 29 to 31, as part of an EF Core migration for SQLite. Each set has a Define
 * method that returns the two key columns and an Add method that puts a composite primary key and
 * two cascading foreign keys on them. The Add method needs the table builder made from the Define
 * method's result, because it reaches the columns only through that builder.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using EntryTagColumns = global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// For set 29, the primary key spans both columns, so a given entry and tag can be
            /// linked at most once.
            /// </summary>
            internal void AddEntryTagKeys29(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag29", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                // Cascade means deleting a row in AppCacheEntries29 also deletes every link row
                // that points at it through CacheEntryId.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag29_AppCacheEntries29_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The tag side follows the same rule: removing a tag from AppCacheTags29 removes
                // its links, so no link row outlives either end.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag29_AppCacheTags29_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Both columns are long values stored as SQLite INTEGER and may not be null, since
            /// both are part of the primary key built in AddEntryTagKeys29.
            /// </summary>
            internal EntryTagColumns DefineEntryTagColumns29(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// Set 3 repeats the set 29 layout, with its foreign keys pointing at AppCacheEntries3
            /// and AppCacheTags3 and the same cascade deletes.
            /// </summary>
            internal void AddEntryTagKeys3(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag3", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag3_AppCacheEntries3_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag3_AppCacheTags3_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Column definitions for set 3, identical in type and nullability to those of set 29.
            /// </summary>
            internal EntryTagColumns DefineEntryTagColumns3(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// Keys for set 30, with the same layout against the tables suffixed 30.
            /// </summary>
            internal void AddEntryTagKeys30(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag30", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag30_AppCacheEntries30_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag30_AppCacheTags30_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Columns for set 30, again two non-null INTEGER longs.
            /// </summary>
            internal EntryTagColumns DefineEntryTagColumns30(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false));
            }

            /// <summary>
            /// Keys for set 31; the constraint names carry the suffix so they stay distinct from
            /// those of sets 3, 29 and 30 in the same database.
            /// </summary>
            internal void AddEntryTagKeys31(CreateTableBuilder<EntryTagColumns> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag31", x => new EntryTagColumns(x.CacheEntryId, x.CacheTagId));
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag31_AppCacheEntries31_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag31_AppCacheTags31_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
