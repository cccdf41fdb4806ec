using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Both columns are required bigint values. The constraints refer to them as
            /// CacheEntryId and CacheTagId.
            /// </summary>
            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildCacheEntryTag32Columns(ColumnsBuilder table)
                => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));

            /// <summary>
            /// The key and both links are added together on the same table builder.
            /// </summary>
            internal void AddCacheEntryTag32Constraints(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The joint key allows each entry and tag pair only once per table, so inserting
                // the same pair twice fails.
                table.PrimaryKey("PK_AppCacheEntryTag32", x => new { x.CacheEntryId, x.CacheTagId });
                // Deleting a row in AppCacheEntries32 also deletes its link rows here, so no link
                // outlives its entry.
                table.ForeignKey("FK_AppCacheEntryTag32_AppCacheEntries32_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries32", "Id", onDelete: ReferentialAction.Cascade);
                // Likewise, deleting a tag in AppCacheTags32 removes every link to it.
                table.ForeignKey("FK_AppCacheEntryTag32_AppCacheTags32_CacheTagId", x => x.CacheTagId, "AppCacheTags32", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildCacheEntryTag33Columns(ColumnsBuilder table)
                => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));

            /// <summary>
            /// Same rules as the 32 set, with names and target tables ending in 33. MySQL needs
            /// foreign key names to be unique across the database, so each suffix must match its
            /// table.
            /// </summary>
            internal void AddCacheEntryTag33Constraints(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag33", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey("FK_AppCacheEntryTag33_AppCacheEntries33_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries33", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag33_AppCacheTags33_CacheTagId", x => x.CacheTagId, "AppCacheTags33", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildCacheEntryTag34Columns(ColumnsBuilder table)
                => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));

            /// <summary>
            /// Same rules again for the tables ending in 34.
            /// </summary>
            internal void AddCacheEntryTag34Constraints(CreateTableBuilder<EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppCacheEntryTag34", x => new { x.CacheEntryId, x.CacheTagId });
                table.ForeignKey("FK_AppCacheEntryTag34_AppCacheEntries34_CacheEntryId", x => x.CacheEntryId, "AppCacheEntries34", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppCacheEntryTag34_AppCacheTags34_CacheTagId", x => x.CacheTagId, "AppCacheTags34", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildUnkeyedCacheEntryTagColumns(ColumnsBuilder table)
                => new EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
        }
    }
}
