/*
 * Reverts the initial application-data schema for PostgreSQL by dropping fifty sharded copies of
 * each table set, plus one unsharded mutex table. ShardSuffixes supplies the suffixes, and Down
 * walks them again and again: first it removes the foreign keys on each machine table, then the
 * tag tables, then the remaining tables. The order matters because PostgreSQL refuses to drop a
 * table that a remaining foreign key still references.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(Welbelio.Glow.Lighthouse.AppDataDatabase.dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20240312115858_v0")]
    public partial class v0 : Migration
    {
        /// <summary>
        /// Shard suffixes 0..49 in ordinal string order (0, 1, 10, 11, ..., 19, 2, 20, ...).
        /// </summary>
        private static IEnumerable<string> ShardSuffixes()
        {
            // Range gives 0 to 49, and sorting the strings ordinally yields 0, 1, 10, 11, ..., 19,
            // 2, 20, so "2" comes after "19".
            return Enumerable.Range(0, 50)
                .Select(i => i.ToString(CultureInfo.InvariantCulture))
                .OrderBy(s => s, StringComparer.Ordinal)
                .ToArray();
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The suffixes are materialized once, so every loop below walks the same fifty shards.
            var shards = ShardSuffixes().ToArray();

            // The machine-to-bucket constraint goes first because the bucket tables are dropped
            // before the machine tables further down.
            foreach (var n in shards)
                migrationBuilder.DropForeignKey(
                    name: $"FK_AppFSMMachines{n}_AppFSMBuckets{n}_BucketId",
                    table: $"AppFSMMachines{n}");

            // The machine-to-state constraints are removed here because each state table is
            // dropped just before its machine table, and that drop would fail while these keys
            // still point at it.
            foreach (var n in shards)
            {
                migrationBuilder.DropForeignKey(
                    name: $"FK_AppFSMMachines{n}_AppFSMMachineStates{n}_CurrentStateId",
                    table: $"AppFSMMachines{n}");

                migrationBuilder.DropForeignKey(
                    name: $"FK_AppFSMMachines{n}_AppFSMMachineStates{n}_SwitchingToStateId",
                    table: $"AppFSMMachines{n}");
            }

            foreach (var n in shards)
                migrationBuilder.DropTable(name: $"AppCacheEntryTag{n}");

            foreach (var n in shards)
                migrationBuilder.DropTable(name: $"AppFSMMachineTag{n}");

            foreach (var n in shards)
                migrationBuilder.DropTable(name: $"AppJobTag{n}");

            migrationBuilder.DropTable(name: "AppMutexes");

            foreach (var n in shards)
            {
                migrationBuilder.DropTable(name: $"AppCacheEntries{n}");
                migrationBuilder.DropTable(name: $"AppCacheTags{n}");
            }

            foreach (var n in shards)
                migrationBuilder.DropTable(name: $"AppFSMBucketTags{n}");

            foreach (var n in shards)
            {
                migrationBuilder.DropTable(name: $"AppJobQueueTags{n}");
                migrationBuilder.DropTable(name: $"AppJobs{n}");
            }

            foreach (var n in shards)
                migrationBuilder.DropTable(name: $"AppCaches{n}");

            foreach (var n in shards)
                migrationBuilder.DropTable(name: $"AppJobQueues{n}");

            foreach (var n in shards)
                migrationBuilder.DropTable(name: $"AppFSMBuckets{n}");

            // All foreign keys on the machine tables are already gone, so each state table can be
            // dropped ahead of its machine table.
            foreach (var n in shards)
            {
                migrationBuilder.DropTable(name: $"AppFSMMachineStates{n}");
                migrationBuilder.DropTable(name: $"AppFSMMachines{n}");
            }
        }
    }
}
