/*
 * Supplies the column and constraint callbacks for a migration's cache entry-to-tag link tables,
 * with methods suffixed by table set from 26 to 29. Each Create method yields two non-nullable
 * bigint key columns. Each Configure method, used as the constraints callback of the same
 * CreateTable call, builds a composite primary key over those columns plus two cascading foreign
 * keys. The referenced entry and tag tables must already exist when the constraints run, so their
 * creation has to come earlier in the migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using EntryTagColumns = EntryTagKey<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration {

    private sealed partial class ColumnDefinitions {

        /// <summary>
        /// The columns are given no name here. EF Core names each one after the EntryTagColumns
        /// property that holds it, which is what lets the key lambdas below refer to CacheEntryId
        /// and CacheTagId.
        /// </summary>
        internal EntryTagColumns CreateEntryTagColumns26(ColumnsBuilder table) {
            return new EntryTagColumns(table.Column<long>(type: "bigint", nullable: false),
                                       table.Column<long>(type: "bigint", nullable: false));
        }

        internal void ConfigureEntryTagKeys26(CreateTableBuilder<EntryTagColumns> table) {
            // The composite key lets a given entry-tag pair appear only once. For example, a
            // second row linking entry 5 to tag 9 is rejected. CacheEntryId comes first in the key
            // order.
            table.PrimaryKey("PK_AppCacheEntryTag26", x => new { x.CacheEntryId, x.CacheTagId });
            // With cascade delete, removing a row from AppCacheEntries26 also removes every link
            // row that points at it, so no link outlives its entry.
            table.ForeignKey(name: "FK_AppCacheEntryTag26_AppCacheEntries26_CacheEntryId",
                             column: x => x.CacheEntryId,
                             principalTable: "AppCacheEntries26",
                             principalColumn: "Id",
                             onDelete: ReferentialAction.Cascade);
            // Tags follow the same rule: deleting a tag drops its links but leaves the entries
            // themselves in place.
            table.ForeignKey(name: "FK_AppCacheEntryTag26_AppCacheTags26_CacheTagId",
                             column: x => x.CacheTagId,
                             principalTable: "AppCacheTags26",
                             principalColumn: "Id",
                             onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// This has the same shape as set 26, and only the table suffix differs. A change to one
        /// set's column types should be mirrored in the others.
        /// </summary>
        internal EntryTagColumns CreateEntryTagColumns27(ColumnsBuilder table) {
            return new EntryTagColumns(table.Column<long>(type: "bigint", nullable: false),
                                       table.Column<long>(type: "bigint", nullable: false));
        }

        internal void ConfigureEntryTagKeys27(CreateTableBuilder<EntryTagColumns> table) {
            // Constraint names include the suffix so they stay unique across the parallel table
            // sets in one database.
            table.PrimaryKey("PK_AppCacheEntryTag27", x => new { x.CacheEntryId, x.CacheTagId });
            table.ForeignKey(name: "FK_AppCacheEntryTag27_AppCacheEntries27_CacheEntryId",
                             column: x => x.CacheEntryId,
                             principalTable: "AppCacheEntries27",
                             principalColumn: "Id",
                             onDelete: ReferentialAction.Cascade);
            table.ForeignKey(name: "FK_AppCacheEntryTag27_AppCacheTags27_CacheTagId",
                             column: x => x.CacheTagId,
                             principalTable: "AppCacheTags27",
                             principalColumn: "Id",
                             onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Set 28 uses the same two-bigint layout.
        /// </summary>
        internal EntryTagColumns CreateEntryTagColumns28(ColumnsBuilder table) {
            return new EntryTagColumns(table.Column<long>(type: "bigint", nullable: false),
                                       table.Column<long>(type: "bigint", nullable: false));
        }

        internal void ConfigureEntryTagKeys28(CreateTableBuilder<EntryTagColumns> table) {
            table.PrimaryKey("PK_AppCacheEntryTag28", x => new { x.CacheEntryId, x.CacheTagId });
            table.ForeignKey(name: "FK_AppCacheEntryTag28_AppCacheEntries28_CacheEntryId",
                             column: x => x.CacheEntryId,
                             principalTable: "AppCacheEntries28",
                             principalColumn: "Id",
                             onDelete: ReferentialAction.Cascade);
            table.ForeignKey(name: "FK_AppCacheEntryTag28_AppCacheTags28_CacheTagId",
                             column: x => x.CacheTagId,
                             principalTable: "AppCacheTags28",
                             principalColumn: "Id",
                             onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Set 29's columns are built the same way, as two non-nullable bigints.
        /// </summary>
        internal EntryTagColumns CreateEntryTagColumns29(ColumnsBuilder table) {
            return new EntryTagColumns(table.Column<long>(type: "bigint", nullable: false),
                                       table.Column<long>(type: "bigint", nullable: false));
        }

    }

}
