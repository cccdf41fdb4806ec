/*
 * Defines the schema of the AppCacheEntryTag45 to AppCacheEntryTag48 link tables for an EF Core
 * migration, each pairing a cache entry with a cache tag. A Create...Columns method yields the
 * column set that EF Core passes back to the matching Add...Keys method as the typed table
 * builder. That method then adds a composite primary key and two cascading foreign keys. The alias
 * shortens the builder type returned for each added column.
 */
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Supplies the columns object for a CreateTable call on AppCacheEntryTag45. No names
            /// are passed to Column, so EF Core names each column after the member of EntryTagKey
            /// that holds it, which the key lambdas below read as CacheEntryId and CacheTagId.
            /// </summary>
            internal global::EntryTagKey<ColumnOperation, ColumnOperation> CreateEntryTag45Columns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // Both ids are non-nullable bigint, matching the long Id columns of the principal
                // tables that the foreign keys in AddEntryTag45Keys point to.
                return new global::EntryTagKey<ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Must run inside the same CreateTable call whose columns came from
            /// CreateEntryTag45Columns, because the lambdas resolve CacheEntryId and CacheTagId
            /// against that column set.
            /// </summary>
            internal void AddEntryTag45Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<ColumnOperation, ColumnOperation>> table)
            {
                // The composite key spans CacheEntryId then CacheTagId, so a given entry can carry
                // a given tag at most once.
                table.PrimaryKey("PK_AppCacheEntryTag45", x => new global::EntryTagKey<ColumnOperation, ColumnOperation>(x.CacheEntryId, x.CacheTagId));

                // Cascade means deleting a row in AppCacheEntries45 also removes every link row
                // that points to it.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag45_AppCacheEntries45_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries45",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);

                // Deleting a tag in AppCacheTags45 likewise removes all of its link rows, so no
                // link outlives either side.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag45_AppCacheTags45_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags45",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same two non-nullable bigint columns as version 45, for the
            /// AppCacheEntryTag46 table.
            /// </summary>
            internal global::EntryTagKey<ColumnOperation, ColumnOperation> CreateEntryTag46Columns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                return new global::EntryTagKey<ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Same key layout as version 45, but every constraint name and principal table carries
            /// the 46 suffix, so the tables of each version stay apart.
            /// </summary>
            internal void AddEntryTag46Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag46", x => new global::EntryTagKey<ColumnOperation, ColumnOperation>(x.CacheEntryId, x.CacheTagId));

                table.ForeignKey(
                    name: "FK_AppCacheEntryTag46_AppCacheEntries46_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries46",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);

                table.ForeignKey(
                    name: "FK_AppCacheEntryTag46_AppCacheTags46_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags46",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }

            /// <summary>
            /// Identical column set, used for the AppCacheEntryTag47 table.
            /// </summary>
            internal global::EntryTagKey<ColumnOperation, ColumnOperation> CreateEntryTag47Columns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                return new global::EntryTagKey<ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Links AppCacheEntryTag47 to AppCacheEntries47 and AppCacheTags47 with cascade
            /// deletes, under constraint names that end in 47.
            /// </summary>
            internal void AddEntryTag47Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag47", x => new global::EntryTagKey<ColumnOperation, ColumnOperation>(x.CacheEntryId, x.CacheTagId));

                table.ForeignKey(
                    name: "FK_AppCacheEntryTag47_AppCacheEntries47_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries47",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);

                table.ForeignKey(
                    name: "FK_AppCacheEntryTag47_AppCacheTags47_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags47",
                    principalColumn: "Id",
                    onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the two non-nullable bigint id columns for the version 48 link table, in the
            /// same shape as the earlier versions.
            /// </summary>
            internal global::EntryTagKey<ColumnOperation, ColumnOperation> CreateEntryTag48Columns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                return new global::EntryTagKey<ColumnOperation, ColumnOperation>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
