/*
 * Supplies column definitions and key setup for SQL Server table creation in this migration. The
 * Create…Columns methods build the column objects a CreateTable call needs, and the other methods
 * take the resulting CreateTableBuilder to add primary and foreign keys. The AppJobs9 key method
 * reads Id and QueueId from the AppJobColumns tuple. The cache-tag methods share the two-column
 * EntryTagColumns shape, so their keys can refer to CacheEntryId and CacheTagId.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#pragma warning disable CA1861

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using AppJobColumns = OperationBuilderTuple4<
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
        OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;
    using EntryTagColumns = EntryTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Expects a builder whose column tuple exposes Id and QueueId; it only adds keys and
            /// defines no columns itself.
            /// </summary>
            internal void CreateAppJobsTable17(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs9", x => x.Id);
                // Cascade delete means removing a row in AppJobQueues9 also removes the jobs whose
                // QueueId points at it.
                table.ForeignKey(
                    name: "FK_AppJobs9_AppJobQueues9_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds two non-null bigint columns for the join table between cache entries and
            /// cache tags, one for each side of the link.
            /// </summary>
            internal EntryTagColumns CreateCacheEntryTagColumns(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void AddCacheEntryTagKeys(CreateTableBuilder<EntryTagColumns> table)
            {
                // A composite key over both ids allows each entry–tag pair only once, while one
                // entry can carry many tags and one tag many entries.
                table.PrimaryKey("PK_AppCacheEntryTag0", x => new { x.CacheEntryId, x.CacheTagId });
                // Deleting a cache entry cascades to its tag links; the next key does the same
                // when a tag is deleted.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag0_AppCacheEntries0_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag0_AppCacheTags0_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same pair of non-null bigint columns as CreateCacheEntryTagColumns.
            /// </summary>
            internal EntryTagColumns CreateCacheTagColumns3(ColumnsBuilder table)
            {
                return new EntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
