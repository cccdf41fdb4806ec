/*
 * Removes from MySQL the app data tables whose names end in the suffixes 25 through 49, across the
 * cache, job, job queue and FSM bucket, machine and machine state families and their tag tables.
 * Up first drops the 75 foreign keys that each AppFSMMachines table holds toward the AppFSMBuckets
 * and AppFSMMachineStates tables of the same suffix. It then drops 325 tables in grouped passes,
 * each pass walking the suffixes in ascending order. The order matters because MySQL refuses to
 * drop a table that another table's foreign key still references.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The calls in Up only record operations on migrationBuilder. EF Core turns that list
            // into SQL and runs it in the order recorded, so the order of these lines is the order
            // of the statements sent to MySQL. This first pass removes the BucketId foreign key
            // that each AppFSMMachinesNN table holds to AppFSMBucketsNN of the same suffix.
            // Without it, the AppFSMBuckets drops further down would fail, because the machines
            // tables still exist until the very end of Up.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines25_AppFSMBuckets25_BucketId", "AppFSMMachines25");
            // The constraint name follows EF Core's FK_{dependent}_{principal}_{column} pattern
            // and must match the name stored in the database exactly. MySQL's ALTER TABLE ... DROP
            // FOREIGN KEY raises an error for a constraint it cannot find, so a renamed or already
            // removed key stops the migration at this call.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines26_AppFSMBuckets26_BucketId", "AppFSMMachines26");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines27_AppFSMBuckets27_BucketId", "AppFSMMachines27");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines28_AppFSMBuckets28_BucketId", "AppFSMMachines28");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines29_AppFSMBuckets29_BucketId", "AppFSMMachines29");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines30_AppFSMBuckets30_BucketId", "AppFSMMachines30");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines31_AppFSMBuckets31_BucketId", "AppFSMMachines31");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines32_AppFSMBuckets32_BucketId", "AppFSMMachines32");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines33_AppFSMBuckets33_BucketId", "AppFSMMachines33");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines34_AppFSMBuckets34_BucketId", "AppFSMMachines34");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines35_AppFSMBuckets35_BucketId", "AppFSMMachines35");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines36_AppFSMBuckets36_BucketId", "AppFSMMachines36");
            // The second argument names the table that owns the constraint, which is the machines
            // table and not the referenced buckets table. For suffix 37 that means
            // AppFSMMachines37 loses its link to AppFSMBuckets37, while AppFSMBuckets37 itself is
            // left untouched until its own drop later on.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines37_AppFSMBuckets37_BucketId", "AppFSMMachines37");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines38_AppFSMBuckets38_BucketId", "AppFSMMachines38");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines39_AppFSMBuckets39_BucketId", "AppFSMMachines39");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines40_AppFSMBuckets40_BucketId", "AppFSMMachines40");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines41_AppFSMBuckets41_BucketId", "AppFSMMachines41");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines42_AppFSMBuckets42_BucketId", "AppFSMMachines42");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines43_AppFSMBuckets43_BucketId", "AppFSMMachines43");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines44_AppFSMBuckets44_BucketId", "AppFSMMachines44");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines45_AppFSMBuckets45_BucketId", "AppFSMMachines45");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines46_AppFSMBuckets46_BucketId", "AppFSMMachines46");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines47_AppFSMBuckets47_BucketId", "AppFSMMachines47");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines48_AppFSMBuckets48_BucketId", "AppFSMMachines48");
            // Suffix 49 closes the bucket-key pass, which has 25 calls for the suffixes 25 through
            // 49 inclusive. Suffixes outside that range appear nowhere in this migration, so their
            // keys and tables stay as they are.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines49_AppFSMBuckets49_BucketId", "AppFSMMachines49");
            // Each machines table has two foreign keys into its machine-states table of the same
            // suffix, one on CurrentStateId and one on SwitchingToStateId, so this pass issues 50
            // calls, a pair per suffix. Both keys must go. In the last pass each
            // AppFSMMachineStates table is dropped just before its machines table, and MySQL would
            // reject that drop while either key still referenced it.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines25_AppFSMMachineStates25_CurrentStateId", "AppFSMMachines25");
            // The SwitchingToStateId key is a separate constraint from the CurrentStateId key
            // above, even though both point to the same AppFSMMachineStates25 table. Dropping only
            // one of them would still leave AppFSMMachineStates25 referenced and blocked from
            // being dropped.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines25_AppFSMMachineStates25_SwitchingToStateId", "AppFSMMachines25");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines26_AppFSMMachineStates26_CurrentStateId", "AppFSMMachines26");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines26_AppFSMMachineStates26_SwitchingToStateId", "AppFSMMachines26");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines27_AppFSMMachineStates27_CurrentStateId", "AppFSMMachines27");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines27_AppFSMMachineStates27_SwitchingToStateId", "AppFSMMachines27");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines28_AppFSMMachineStates28_CurrentStateId", "AppFSMMachines28");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines28_AppFSMMachineStates28_SwitchingToStateId", "AppFSMMachines28");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines29_AppFSMMachineStates29_CurrentStateId", "AppFSMMachines29");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines29_AppFSMMachineStates29_SwitchingToStateId", "AppFSMMachines29");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines30_AppFSMMachineStates30_CurrentStateId", "AppFSMMachines30");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines30_AppFSMMachineStates30_SwitchingToStateId", "AppFSMMachines30");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines31_AppFSMMachineStates31_CurrentStateId", "AppFSMMachines31");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines31_AppFSMMachineStates31_SwitchingToStateId", "AppFSMMachines31");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines32_AppFSMMachineStates32_CurrentStateId", "AppFSMMachines32");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines32_AppFSMMachineStates32_SwitchingToStateId", "AppFSMMachines32");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines33_AppFSMMachineStates33_CurrentStateId", "AppFSMMachines33");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines33_AppFSMMachineStates33_SwitchingToStateId", "AppFSMMachines33");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines34_AppFSMMachineStates34_CurrentStateId", "AppFSMMachines34");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines34_AppFSMMachineStates34_SwitchingToStateId", "AppFSMMachines34");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines35_AppFSMMachineStates35_CurrentStateId", "AppFSMMachines35");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines35_AppFSMMachineStates35_SwitchingToStateId", "AppFSMMachines35");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines36_AppFSMMachineStates36_CurrentStateId", "AppFSMMachines36");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines36_AppFSMMachineStates36_SwitchingToStateId", "AppFSMMachines36");
            // The pair for suffix 37 follows the same pattern as every other suffix. Only the
            // number in the constraint name and in the owning table changes, and both must agree,
            // or the call names a key that the table does not hold.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines37_AppFSMMachineStates37_CurrentStateId", "AppFSMMachines37");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines37_AppFSMMachineStates37_SwitchingToStateId", "AppFSMMachines37");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines38_AppFSMMachineStates38_CurrentStateId", "AppFSMMachines38");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines38_AppFSMMachineStates38_SwitchingToStateId", "AppFSMMachines38");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines39_AppFSMMachineStates39_CurrentStateId", "AppFSMMachines39");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines39_AppFSMMachineStates39_SwitchingToStateId", "AppFSMMachines39");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines40_AppFSMMachineStates40_CurrentStateId", "AppFSMMachines40");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines40_AppFSMMachineStates40_SwitchingToStateId", "AppFSMMachines40");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines41_AppFSMMachineStates41_CurrentStateId", "AppFSMMachines41");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines41_AppFSMMachineStates41_SwitchingToStateId", "AppFSMMachines41");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines42_AppFSMMachineStates42_CurrentStateId", "AppFSMMachines42");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines42_AppFSMMachineStates42_SwitchingToStateId", "AppFSMMachines42");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines43_AppFSMMachineStates43_CurrentStateId", "AppFSMMachines43");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines43_AppFSMMachineStates43_SwitchingToStateId", "AppFSMMachines43");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines44_AppFSMMachineStates44_CurrentStateId", "AppFSMMachines44");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines44_AppFSMMachineStates44_SwitchingToStateId", "AppFSMMachines44");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines45_AppFSMMachineStates45_CurrentStateId", "AppFSMMachines45");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines45_AppFSMMachineStates45_SwitchingToStateId", "AppFSMMachines45");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines46_AppFSMMachineStates46_CurrentStateId", "AppFSMMachines46");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines46_AppFSMMachineStates46_SwitchingToStateId", "AppFSMMachines46");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines47_AppFSMMachineStates47_CurrentStateId", "AppFSMMachines47");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines47_AppFSMMachineStates47_SwitchingToStateId", "AppFSMMachines47");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines48_AppFSMMachineStates48_CurrentStateId", "AppFSMMachines48");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines48_AppFSMMachineStates48_SwitchingToStateId", "AppFSMMachines48");
            migrationBuilder.DropForeignKey("FK_AppFSMMachines49_AppFSMMachineStates49_CurrentStateId", "AppFSMMachines49");
            // This is the last of the 75 explicit key drops. MySQL commits DDL statements
            // implicitly, so the statements here cannot be rolled back by a surrounding
            // transaction. If a later step fails, the keys and tables removed before it stay
            // removed, and running Up again stops at the first name that no longer exists.
            migrationBuilder.DropForeignKey("FK_AppFSMMachines49_AppFSMMachineStates49_SwitchingToStateId", "AppFSMMachines49");

            // Table drops start with the three tag families AppCacheEntryTag, AppFSMMachineTag and
            // AppJobTag, each over the suffixes 25 to 49, which makes 75 tables. DROP TABLE
            // removes a table's own foreign keys along with it, so a table that only references
            // others needs no separate DropForeignKey call. MySQL refuses only when the table
            // being dropped is still referenced by one that remains.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag25");

            // No schema argument is passed, so each drop targets the table of that name in the
            // database of the current connection. Traced for the cache family with suffix 26, the
            // order is AppCacheEntryTag26 here, then AppCacheEntries26 and AppCacheTags26 in the
            // paired pass, and AppCaches26 last among the cache tables.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag26");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag27");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag28");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag29");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag30");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag31");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag32");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag33");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag34");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag35");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag36");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag37");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag38");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag39");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag40");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag41");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag42");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag43");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag44");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag45");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag46");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag47");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag48");

            // Suffix 49 ends the AppCacheEntryTag run. From here on no table whose name starts
            // with AppCacheEntryTag remains among the names used in Up, so every later cache drop
            // runs without any of these tables present.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag49");

            // The AppFSMMachineTag tables go while the AppFSMMachines tables they are named after
            // still exist. This is allowed because a table can be dropped while it references
            // another, but not while it is referenced.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag25");

            // Traced for the FSM family with suffix 26, the order is the three FK_AppFSMMachines26
            // keys at the top, then AppFSMMachineTag26 here, AppFSMBucketTags26, AppFSMBuckets26,
            // AppFSMMachineStates26, and finally AppFSMMachines26. Each step comes strictly after
            // the one before it in Up.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag26");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag27");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag28");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag29");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag30");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag32");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag33");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag34");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag35");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag36");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag37");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag38");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag39");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag40");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag41");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag42");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag43");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag44");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag45");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag46");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag47");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag48");

            // This ends the AppFSMMachineTag run, 25 tables for the suffixes 25 to 49, leaving
            // only the AppJobTag family in this first tag group.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag49");

            // The AppJobTag tables are dropped before the AppJobs and AppJobQueues tables of the
            // same suffix. This keeps the job family in the same pattern as the other families,
            // where the tag tables go first and the tables they are named after go afterwards.
            migrationBuilder.DropTable(
                name: "AppJobTag25");

            // Traced for the job family with suffix 26, the order is AppJobTag26 here, then
            // AppJobQueueTags26 and AppJobs26 in the paired pass, and AppJobQueues26 near the end.
            // Moving AppJobQueues26 earlier would place it ahead of tables bearing its name that
            // are still present.
            migrationBuilder.DropTable(
                name: "AppJobTag26");

            migrationBuilder.DropTable(
                name: "AppJobTag27");

            migrationBuilder.DropTable(
                name: "AppJobTag28");

            migrationBuilder.DropTable(
                name: "AppJobTag29");

            migrationBuilder.DropTable(
                name: "AppJobTag30");

            migrationBuilder.DropTable(
                name: "AppJobTag31");

            migrationBuilder.DropTable(
                name: "AppJobTag32");

            migrationBuilder.DropTable(
                name: "AppJobTag33");

            migrationBuilder.DropTable(
                name: "AppJobTag34");

            migrationBuilder.DropTable(
                name: "AppJobTag35");

            migrationBuilder.DropTable(
                name: "AppJobTag36");

            migrationBuilder.DropTable(
                name: "AppJobTag37");

            migrationBuilder.DropTable(
                name: "AppJobTag38");

            migrationBuilder.DropTable(
                name: "AppJobTag39");

            migrationBuilder.DropTable(
                name: "AppJobTag40");

            migrationBuilder.DropTable(
                name: "AppJobTag41");

            migrationBuilder.DropTable(
                name: "AppJobTag42");

            migrationBuilder.DropTable(
                name: "AppJobTag43");

            migrationBuilder.DropTable(
                name: "AppJobTag44");

            migrationBuilder.DropTable(
                name: "AppJobTag45");

            migrationBuilder.DropTable(
                name: "AppJobTag46");

            migrationBuilder.DropTable(
                name: "AppJobTag47");

            migrationBuilder.DropTable(
                name: "AppJobTag48");

            // With AppJobTag49 gone, all 75 tables of the first tag group have been dropped, and
            // the passes that follow deal with the tables those tags were named after.
            migrationBuilder.DropTable(
                name: "AppJobTag49");

            // From here the cache entry and cache tag tables are dropped in pairs, entries first,
            // one pair per suffix, 50 tables in all. They come after every AppCacheEntryTag table
            // is gone and before any AppCaches table, so for each suffix the cache family goes
            // from its tag tables through entries and tags to AppCaches.
            migrationBuilder.DropTable(
                name: "AppCacheEntries25");

            // AppCacheTags25 follows AppCacheEntries25 within the pair rather than in a separate
            // pass. The next pair, for suffix 26, starts only after both tables for suffix 25 are
            // gone.
            migrationBuilder.DropTable(
                name: "AppCacheTags25");

            migrationBuilder.DropTable(
                name: "AppCacheEntries26");

            migrationBuilder.DropTable(
                name: "AppCacheTags26");

            migrationBuilder.DropTable(
                name: "AppCacheEntries27");

            migrationBuilder.DropTable(
                name: "AppCacheTags27");

            migrationBuilder.DropTable(
                name: "AppCacheEntries28");

            migrationBuilder.DropTable(
                name: "AppCacheTags28");

            migrationBuilder.DropTable(
                name: "AppCacheEntries29");

            migrationBuilder.DropTable(
                name: "AppCacheTags29");

            migrationBuilder.DropTable(
                name: "AppCacheEntries30");

            migrationBuilder.DropTable(
                name: "AppCacheTags30");

            migrationBuilder.DropTable(
                name: "AppCacheEntries31");

            migrationBuilder.DropTable(
                name: "AppCacheTags31");

            migrationBuilder.DropTable(
                name: "AppCacheEntries32");

            migrationBuilder.DropTable(
                name: "AppCacheTags32");

            migrationBuilder.DropTable(
                name: "AppCacheEntries33");

            migrationBuilder.DropTable(
                name: "AppCacheTags33");

            migrationBuilder.DropTable(
                name: "AppCacheEntries34");

            migrationBuilder.DropTable(
                name: "AppCacheTags34");

            migrationBuilder.DropTable(
                name: "AppCacheEntries35");

            migrationBuilder.DropTable(
                name: "AppCacheTags35");

            migrationBuilder.DropTable(
                name: "AppCacheEntries36");

            migrationBuilder.DropTable(
                name: "AppCacheTags36");

            migrationBuilder.DropTable(
                name: "AppCacheEntries37");

            migrationBuilder.DropTable(
                name: "AppCacheTags37");

            migrationBuilder.DropTable(
                name: "AppCacheEntries38");

            migrationBuilder.DropTable(
                name: "AppCacheTags38");

            migrationBuilder.DropTable(
                name: "AppCacheEntries39");

            migrationBuilder.DropTable(
                name: "AppCacheTags39");

            migrationBuilder.DropTable(
                name: "AppCacheEntries40");

            migrationBuilder.DropTable(
                name: "AppCacheTags40");

            migrationBuilder.DropTable(
                name: "AppCacheEntries41");

            migrationBuilder.DropTable(
                name: "AppCacheTags41");

            migrationBuilder.DropTable(
                name: "AppCacheEntries42");

            migrationBuilder.DropTable(
                name: "AppCacheTags42");

            migrationBuilder.DropTable(
                name: "AppCacheEntries43");

            migrationBuilder.DropTable(
                name: "AppCacheTags43");

            migrationBuilder.DropTable(
                name: "AppCacheEntries44");

            migrationBuilder.DropTable(
                name: "AppCacheTags44");

            migrationBuilder.DropTable(
                name: "AppCacheEntries45");

            migrationBuilder.DropTable(
                name: "AppCacheTags45");

            migrationBuilder.DropTable(
                name: "AppCacheEntries46");

            migrationBuilder.DropTable(
                name: "AppCacheTags46");

            migrationBuilder.DropTable(
                name: "AppCacheEntries47");

            migrationBuilder.DropTable(
                name: "AppCacheTags47");

            migrationBuilder.DropTable(
                name: "AppCacheEntries48");

            migrationBuilder.DropTable(
                name: "AppCacheTags48");

            migrationBuilder.DropTable(
                name: "AppCacheEntries49");

            // The pair for suffix 49 closes this pass. Only the AppCaches tables of the cache
            // family remain, and they are dropped later in their own pass.
            migrationBuilder.DropTable(
                name: "AppCacheTags49");

            // The AppFSMBucketTags tables, 25 of them, are dropped well before the AppFSMBuckets
            // pass further down. In that way both the bucket tag tables and the BucketId keys are
            // gone by the time the bucket tables themselves are dropped.
            migrationBuilder.DropTable(
                name: "AppFSMBucketTags25");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags26");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags27");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags28");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags29");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags30");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags31");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags32");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags33");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags34");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags35");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags36");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags37");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags38");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags39");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags40");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags41");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags42");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags43");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags44");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags45");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags46");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags47");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags48");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags49");

            // The job queue tag and job tables are dropped in pairs, queue tags first, one pair
            // per suffix, 50 tables. The table names are plain strings that MySQL checks only when
            // each statement runs, so a misspelt name fails when the migration is applied and not
            // when the project is built.
            migrationBuilder.DropTable(
                name: "AppJobQueueTags25");

            // AppJobs25 goes after AppJobQueueTags25 and after AppJobTag25 from the first tag
            // group, but before AppJobQueues25. That keeps every AppJobQueues table in place until
            // all the job tables sharing its suffix are gone.
            migrationBuilder.DropTable(
                name: "AppJobs25");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags26");

            migrationBuilder.DropTable(
                name: "AppJobs26");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags27");

            migrationBuilder.DropTable(
                name: "AppJobs27");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags28");

            migrationBuilder.DropTable(
                name: "AppJobs28");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags29");

            migrationBuilder.DropTable(
                name: "AppJobs29");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags30");

            migrationBuilder.DropTable(
                name: "AppJobs30");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags31");

            migrationBuilder.DropTable(
                name: "AppJobs31");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags32");

            migrationBuilder.DropTable(
                name: "AppJobs32");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags33");

            migrationBuilder.DropTable(
                name: "AppJobs33");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags34");

            migrationBuilder.DropTable(
                name: "AppJobs34");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags35");

            migrationBuilder.DropTable(
                name: "AppJobs35");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags36");

            migrationBuilder.DropTable(
                name: "AppJobs36");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags37");

            migrationBuilder.DropTable(
                name: "AppJobs37");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags38");

            migrationBuilder.DropTable(
                name: "AppJobs38");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags39");

            migrationBuilder.DropTable(
                name: "AppJobs39");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags40");

            migrationBuilder.DropTable(
                name: "AppJobs40");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags41");

            migrationBuilder.DropTable(
                name: "AppJobs41");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags42");

            migrationBuilder.DropTable(
                name: "AppJobs42");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags43");

            migrationBuilder.DropTable(
                name: "AppJobs43");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags44");

            migrationBuilder.DropTable(
                name: "AppJobs44");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags45");

            migrationBuilder.DropTable(
                name: "AppJobs45");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags46");

            migrationBuilder.DropTable(
                name: "AppJobs46");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags47");

            migrationBuilder.DropTable(
                name: "AppJobs47");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags48");

            migrationBuilder.DropTable(
                name: "AppJobs48");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags49");

            // The pair for suffix 49 ends this pass. Of the job family, only the AppJobQueues
            // tables now remain.
            migrationBuilder.DropTable(
                name: "AppJobs49");

            // The AppCaches tables go only now, after every entry, tag and entry-tag table of the
            // cache family has been dropped for all suffixes, in a pass of 25 tables.
            migrationBuilder.DropTable(
                name: "AppCaches25");

            migrationBuilder.DropTable(
                name: "AppCaches26");

            migrationBuilder.DropTable(
                name: "AppCaches27");

            migrationBuilder.DropTable(
                name: "AppCaches28");

            migrationBuilder.DropTable(
                name: "AppCaches29");

            migrationBuilder.DropTable(
                name: "AppCaches30");

            migrationBuilder.DropTable(
                name: "AppCaches31");

            migrationBuilder.DropTable(
                name: "AppCaches32");

            migrationBuilder.DropTable(
                name: "AppCaches33");

            migrationBuilder.DropTable(
                name: "AppCaches34");

            migrationBuilder.DropTable(
                name: "AppCaches35");

            migrationBuilder.DropTable(
                name: "AppCaches36");

            migrationBuilder.DropTable(
                name: "AppCaches37");

            migrationBuilder.DropTable(
                name: "AppCaches38");

            migrationBuilder.DropTable(
                name: "AppCaches39");

            migrationBuilder.DropTable(
                name: "AppCaches40");

            migrationBuilder.DropTable(
                name: "AppCaches41");

            migrationBuilder.DropTable(
                name: "AppCaches42");

            migrationBuilder.DropTable(
                name: "AppCaches43");

            migrationBuilder.DropTable(
                name: "AppCaches44");

            migrationBuilder.DropTable(
                name: "AppCaches45");

            migrationBuilder.DropTable(
                name: "AppCaches46");

            migrationBuilder.DropTable(
                name: "AppCaches47");

            migrationBuilder.DropTable(
                name: "AppCaches48");

            migrationBuilder.DropTable(
                name: "AppCaches49");

            // The AppJobQueues tables, 25 of them, are the last of the job family. By this point
            // the AppJobTag, AppJobQueueTags and AppJobs tables for every suffix from 25 to 49
            // have already been dropped.
            migrationBuilder.DropTable(
                name: "AppJobQueues25");

            migrationBuilder.DropTable(
                name: "AppJobQueues26");

            migrationBuilder.DropTable(
                name: "AppJobQueues27");

            migrationBuilder.DropTable(
                name: "AppJobQueues28");

            migrationBuilder.DropTable(
                name: "AppJobQueues29");

            migrationBuilder.DropTable(
                name: "AppJobQueues30");

            migrationBuilder.DropTable(
                name: "AppJobQueues31");

            migrationBuilder.DropTable(
                name: "AppJobQueues32");

            migrationBuilder.DropTable(
                name: "AppJobQueues33");

            migrationBuilder.DropTable(
                name: "AppJobQueues34");

            migrationBuilder.DropTable(
                name: "AppJobQueues35");

            migrationBuilder.DropTable(
                name: "AppJobQueues36");

            migrationBuilder.DropTable(
                name: "AppJobQueues37");

            migrationBuilder.DropTable(
                name: "AppJobQueues38");

            migrationBuilder.DropTable(
                name: "AppJobQueues39");

            migrationBuilder.DropTable(
                name: "AppJobQueues40");

            migrationBuilder.DropTable(
                name: "AppJobQueues41");

            migrationBuilder.DropTable(
                name: "AppJobQueues42");

            migrationBuilder.DropTable(
                name: "AppJobQueues43");

            migrationBuilder.DropTable(
                name: "AppJobQueues44");

            migrationBuilder.DropTable(
                name: "AppJobQueues45");

            migrationBuilder.DropTable(
                name: "AppJobQueues46");

            migrationBuilder.DropTable(
                name: "AppJobQueues47");

            migrationBuilder.DropTable(
                name: "AppJobQueues48");

            migrationBuilder.DropTable(
                name: "AppJobQueues49");

            // This drop succeeds only because the BucketId foreign keys were removed at the top of
            // Up, since the AppFSMMachines tables still exist at this point and are dropped only
            // in the final pass. For suffix 25 that means
            // FK_AppFSMMachines25_AppFSMBuckets25_BucketId is dropped first, AppFSMBuckets25 goes
            // here, and AppFSMMachines25 goes last.
            migrationBuilder.DropTable(
                name: "AppFSMBuckets25");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets26");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets27");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets28");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets29");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets30");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets31");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets32");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets33");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets34");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets35");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets36");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets37");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets38");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets39");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets40");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets41");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets42");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets43");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets44");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets45");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets46");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets47");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets48");

            // AppFSMBuckets49 ends the bucket pass. What remains is the state and machine pairs,
            // which are the tables the foreign keys at the top were declared on or pointed to.
            migrationBuilder.DropTable(
                name: "AppFSMBuckets49");

            // The final pass drops each machine-states table and then its machines table, 50
            // tables in pairs. AppFSMMachineStates25 is dropped while AppFSMMachines25 still
            // exists, which works only because its CurrentStateId and SwitchingToStateId keys were
            // dropped at the start. Putting machines first in each pair would avoid the need for
            // the state keys, but not for the bucket keys, since the buckets were dropped earlier.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates25");

            // Once AppFSMMachines25 is dropped, nothing from suffix 25 named in Up remains. The
            // pairs for the later suffixes follow in ascending order, so if a failure occurs here,
            // the lower suffixes are already fully removed while the higher ones are not.
            migrationBuilder.DropTable(
                name: "AppFSMMachines25");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates26");

            migrationBuilder.DropTable(
                name: "AppFSMMachines26");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates27");

            migrationBuilder.DropTable(
                name: "AppFSMMachines27");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates28");

            migrationBuilder.DropTable(
                name: "AppFSMMachines28");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates29");

            migrationBuilder.DropTable(
                name: "AppFSMMachines29");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates30");

            migrationBuilder.DropTable(
                name: "AppFSMMachines30");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates31");

            migrationBuilder.DropTable(
                name: "AppFSMMachines31");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates32");

            migrationBuilder.DropTable(
                name: "AppFSMMachines32");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates33");

            migrationBuilder.DropTable(
                name: "AppFSMMachines33");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates34");

            migrationBuilder.DropTable(
                name: "AppFSMMachines34");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates35");

            migrationBuilder.DropTable(
                name: "AppFSMMachines35");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates36");

            migrationBuilder.DropTable(
                name: "AppFSMMachines36");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates37");

            migrationBuilder.DropTable(
                name: "AppFSMMachines37");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates38");

            migrationBuilder.DropTable(
                name: "AppFSMMachines38");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates39");

            migrationBuilder.DropTable(
                name: "AppFSMMachines39");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates40");

            migrationBuilder.DropTable(
                name: "AppFSMMachines40");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates41");

            migrationBuilder.DropTable(
                name: "AppFSMMachines41");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates42");

            migrationBuilder.DropTable(
                name: "AppFSMMachines42");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates43");

            migrationBuilder.DropTable(
                name: "AppFSMMachines43");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates44");

            migrationBuilder.DropTable(
                name: "AppFSMMachines44");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates45");

            migrationBuilder.DropTable(
                name: "AppFSMMachines45");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates46");

            migrationBuilder.DropTable(
                name: "AppFSMMachines46");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates47");

            migrationBuilder.DropTable(
                name: "AppFSMMachines47");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates48");

            migrationBuilder.DropTable(
                name: "AppFSMMachines48");

            // AppFSMMachineStates49 is the last states table. Like the others, it is dropped while
            // its machines table still stands, which is possible only because the two state keys
            // for suffix 49 were removed in the second key pass.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates49");

            // This is the last operation in Up. After it, all 325 tables named here for the
            // suffixes 25 to 49 are gone, together with the 75 foreign keys dropped explicitly at
            // the start.
            migrationBuilder.DropTable(
                name: "AppFSMMachines49");
        }
    }
}
