/*
 * Creates a single Entries table of metric rows on SQLite and removes it again on rollback. Entity
 * Framework Core calls Up when this migration is applied and Down when it is reverted. The
 * DbContext and Migration attributes tie the step to the SQLite metrics context and to its
 * migration identifier. Each row is keyed by a timestamp and a metadata identifier. For each
 * metric it holds a whole-number count column and, for most metrics, a floating-point average
 * column. Every column is declared non-nullable, so each insert must supply a value for all of
 * them.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(Welbelio.Glow.Lighthouse.MetricsDatabase.dbMetricsSchemaContext_Sqlite))]
    [Migration("20250105231350_v0")]
    public partial class InitialMetricsSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Declares the columns with SQLite storage types: INTEGER for the long timestamp and
            // the int counts, TEXT for the metadata identifier, and REAL for the double averages.
            // Most metrics appear as a name_count and name_avg pair. cpu_info_count,
            // mem_info_count, proc_count and sys_info_count have a count column only. Because
            // nullable is false throughout, SQLite rejects a row that lacks any value with a NOT
            // NULL constraint error instead of storing it with a gap. Adding another metric later
            // means a new migration that adds both columns of its pair, with defaults for rows
            // already stored.
            migrationBuilder.CreateTable(
                name: "Entries",
                columns: table => new
                {
                    Timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<string>(type: "TEXT", nullable: false),
                    cpu_info_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_softirq_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_iowait_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_iowait_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_user_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_user_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_guest_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_guest_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_irq_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_irq_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_system_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_system_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_nice_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_nice_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_softirq_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_steal_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_idle_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_idle_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_guest_nice_count = table.Column<int>(type: "INTEGER", nullable: false),
                    cpu_guest_nice_avg = table.Column<double>(type: "REAL", nullable: false),
                    cpu_steal_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_info_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_shmem_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_shmem_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_committed_as_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_committed_as_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_available_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_available_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_dirty_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_dirty_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_total_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_total_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_sreclaimable_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_sreclaimable_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_cached_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_cached_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_swap_cached_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_swap_cached_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_slab_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_slab_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_free_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_free_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_shmem_freed_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_shmem_freed_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_used_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_used_avg = table.Column<double>(type: "REAL", nullable: false),
                    mem_slab_reclaimable_count = table.Column<int>(type: "INTEGER", nullable: false),
                    mem_slab_reclaimable_avg = table.Column<double>(type: "REAL", nullable: false),
                    proc_count = table.Column<int>(type: "INTEGER", nullable: false),
                    proc_blocked_count = table.Column<int>(type: "INTEGER", nullable: false),
                    proc_blocked_avg = table.Column<double>(type: "REAL", nullable: false),
                    proc_new_count = table.Column<int>(type: "INTEGER", nullable: false),
                    proc_new_avg = table.Column<double>(type: "REAL", nullable: false),
                    proc_total_count = table.Column<int>(type: "INTEGER", nullable: false),
                    proc_total_avg = table.Column<double>(type: "REAL", nullable: false),
                    sys_info_count = table.Column<int>(type: "INTEGER", nullable: false),
                    sys_load_3_count = table.Column<int>(type: "INTEGER", nullable: false),
                    sys_load_3_avg = table.Column<double>(type: "REAL", nullable: false),
                    sys_uptime_count = table.Column<int>(type: "INTEGER", nullable: false),
                    sys_uptime_avg = table.Column<double>(type: "REAL", nullable: false),
                    sys_load_5_count = table.Column<int>(type: "INTEGER", nullable: false),
                    sys_load_5_avg = table.Column<double>(type: "REAL", nullable: false),
                    sys_load_1_count = table.Column<int>(type: "INTEGER", nullable: false),
                    sys_load_1_avg = table.Column<double>(type: "REAL", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key allows only one row per pair of Timestamp and MetadataId.
                    // For example, rows at Timestamp 1000 with MetadataId "a" and with "b" can
                    // both be stored, but a second row at 1000 with "a" fails with a unique
                    // constraint violation. SQLite backs this key with an automatic index whose
                    // leading column is Timestamp. Lookups or range scans on Timestamp alone can
                    // use that index, while a filter on MetadataId alone cannot seek through it.
                    table.PrimaryKey("PK_Entries", x => new { x.Timestamp, x.MetadataId });
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting drops the whole table together with every stored row, so rolling back past
            // this migration discards all recorded metrics. One call is enough because Up creates
            // only this table and its key, and dropping the table removes both.
            migrationBuilder.DropTable(
                name: "Entries");
        }
    }
}
