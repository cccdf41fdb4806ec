/*
 * Helpers for the v0 migration that set keys and cascading foreign keys on the AppJobs9 and
 * AppCacheEntryTag0 tables. They also build the two non-nullable bigint columns of
 * AppCacheEntryTag0. Table-creation code passes its builders into these methods. The Create
 * methods add constraints to columns that already exist, and the Build methods return a
 * CacheEntryTagColumns pair of column builders.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using AppJobColumns = global::OperationBuilderTuple4<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using CacheEntryTagColumns = global::EntryTagKey<ColumnBuilder, ColumnBuilder>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateAppJobTable(CreateTableBuilder<AppJobColumns> table)
            {
                // The key is on Id alone.
                table.PrimaryKey("PK_AppJobs9", x => x.Id);
                // Cascade means deleting a queue row in AppJobQueues9 also deletes the jobs that
                // point to it.
                table.ForeignKey(
                    name: "FK_AppJobs9_AppJobQueues9_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal CacheEntryTagColumns BuildCacheEntryTagColumns(ColumnsBuilder table)
            {
                // Neither column may be null, because both are part of the composite primary key
                // set in CreateCacheEntryTagTable.
                return new CacheEntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }

            internal void CreateCacheEntryTagTable(CreateTableBuilder<CacheEntryTagColumns> table)
            {
                // The composite key on CacheEntryId and CacheTagId lets a given entry–tag pair
                // appear only once.
                table.PrimaryKey("PK_AppCacheEntryTag0", x => new CacheEntryTagColumns(x.CacheEntryId, x.CacheTagId));
                // Deleting a row in AppCacheEntries0 removes its tag links here.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag0_AppCacheEntries0_CacheEntryId",
                    column: x => x.CacheEntryId,
                    principalTable: "AppCacheEntries0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a row in AppCacheTags0 also removes its links, so deleting either side
                // clears the matching rows.
                table.ForeignKey(
                    name: "FK_AppCacheEntryTag0_AppCacheTags0_CacheTagId",
                    column: x => x.CacheTagId,
                    principalTable: "AppCacheTags0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same two non-nullable bigint columns as BuildCacheEntryTagColumns.
            /// </summary>
            internal CacheEntryTagColumns BuildCacheTagIdColumns(ColumnsBuilder table)
            {
                return new CacheEntryTagColumns(
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false));
            }
        }
    }
}
