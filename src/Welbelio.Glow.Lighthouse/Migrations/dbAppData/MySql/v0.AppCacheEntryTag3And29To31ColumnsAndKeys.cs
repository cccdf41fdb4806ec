using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets the composite key and both cascading foreign keys on the AppCacheEntryTag29
            /// link table. AppCacheEntries29 and AppCacheTags29 must already exist with an Id
            /// column when these constraints are applied, or the table creation fails.
            /// </summary>
            internal void ConfigureEntryTag29Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The key stores each entry–tag pair at most once, so inserting a duplicate pair
                // fails. Because CacheEntryId leads, the key also serves lookups by entry alone;
                // lookups by tag alone cannot use it.
                table.PrimaryKey("PK_AppCacheEntryTag29", x => new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
                // Deleting a cache entry deletes all of its link rows too, so no link is left
                // pointing at a missing entry.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag29_AppCacheEntries29_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a tag likewise deletes its links. With both sides cascading, rows in
                // this table never block removing an entry or a tag.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag29_AppCacheTags29_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the two link columns as non-null bigint values. Non-null is required because
            /// both columns make up the primary key. Each column takes its name from the
            /// EntryTagKey property it ends up in.
            /// </summary>
            internal global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagColumnsFirst2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // Both columns share one definition, so their order changes no type. They must
                // stay compatible with the bigint Id columns they reference, or MySQL rejects the
                // foreign keys.
                return new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Applies the same key and cascade rules as the table-29 configuration to
            /// AppCacheEntryTag3, linking AppCacheEntries3 and AppCacheTags3.
            /// </summary>
            internal void ConfigureEntryTag3Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Entry first, then tag, in the same key order as the other link tables.
                table.PrimaryKey("PK_AppCacheEntryTag3", x => new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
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
            /// Builds the same non-null bigint pair as BuildTagColumnsFirst2.
            /// </summary>
            internal global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagColumnsSecond2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                return new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Applies the same key and cascade rules to AppCacheEntryTag30, linking
            /// AppCacheEntries30 and AppCacheTags30.
            /// </summary>
            internal void ConfigureEntryTag30Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag30", x => new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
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
            /// Builds the same non-null bigint pair as BuildTagColumnsFirst2.
            /// </summary>
            internal global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildTagColumnsThird2(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                return new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            /// <summary>
            /// Applies the same key and cascade rules to AppCacheEntryTag31, linking
            /// AppCacheEntries31 and AppCacheTags31.
            /// </summary>
            internal void ConfigureEntryTag31Keys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag31", x => new global::EntryTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(x.CacheEntryId, x.CacheTagId));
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
