/*
 * Removes the numbered groups 25 through 49 of cache, job, job-queue and state-machine tables from
 * the PostgreSQL app-data schema. It also removes the foreign keys that tie each AppFSMMachines
 * table to its bucket and state tables of the same number. Up is a single ordered list: 75
 * foreign-key drops come first, then 325 table drops, starting with the AppCacheEntryTag,
 * AppFSMMachineTag and AppJobTag tables and ending with the bucket, state and machine tables. The
 * order matters because PostgreSQL refuses to drop a table that a still-existing foreign key
 * points at. The class attributes bind these steps to the PostgreSQL app-data context and give EF
 * Core the ID it records for this migration.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(AppDataDatabase.dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class v1 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Drops the BucketId foreign key of each AppFSMMachines table, 25 through 49 in
            // ascending order, one call per table. These keys point at the AppFSMBuckets tables,
            // which are dropped before the machine tables further down; with the keys still
            // present PostgreSQL would reject those bucket drops. DropForeignKey emits ALTER TABLE
            // ... DROP CONSTRAINT, so only the constraint goes and the BucketId column stays until
            // its table is dropped. The name must match the constraint in the database exactly,
            // and it follows EF Core's FK_<dependent>_<principal>_<column> pattern. A constraint
            // renamed by hand would make this call fail.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMBuckets25_BucketId",
                table: "AppFSMMachines25");

            // Same step for 26. Each key in this block names only the bucket table with its own
            // number, so the blocks below can be checked number by number.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines26_AppFSMBuckets26_BucketId",
                table: "AppFSMMachines26");

            // Dropping a constraint checks no rows and moves no data, so each of these calls is
            // quick however large the machine table is.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines27_AppFSMBuckets27_BucketId",
                table: "AppFSMMachines27");

            // The table argument is the table that holds the constraint, not the bucket table it
            // references. Passing the wrong one makes PostgreSQL report that the constraint does
            // not exist.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines28_AppFSMBuckets28_BucketId",
                table: "AppFSMMachines28");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines29_AppFSMBuckets29_BucketId",
                table: "AppFSMMachines29");

            // Worked example for number 30: its bucket key goes here, and its CurrentStateId and
            // SwitchingToStateId keys follow in the second block. Only after all three are gone
            // are AppFSMBuckets30, then AppFSMMachineStates30, then AppFSMMachines30 dropped at
            // the end of Up.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines30_AppFSMBuckets30_BucketId",
                table: "AppFSMMachines30");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines31_AppFSMBuckets31_BucketId",
                table: "AppFSMMachines31");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines32_AppFSMBuckets32_BucketId",
                table: "AppFSMMachines32");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines33_AppFSMBuckets33_BucketId",
                table: "AppFSMMachines33");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines34_AppFSMBuckets34_BucketId",
                table: "AppFSMMachines34");

            // No call in this block depends on another, because dropping one constraint never
            // affects a different one. The ascending numbering makes it easy to match each call to
            // its bucket-table drop later.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines35_AppFSMBuckets35_BucketId",
                table: "AppFSMMachines35");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines36_AppFSMBuckets36_BucketId",
                table: "AppFSMMachines36");

            // Number 37's bucket key. Like all the others here, it names the same number on both
            // sides, 37 to 37.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines37_AppFSMBuckets37_BucketId",
                table: "AppFSMMachines37");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines38_AppFSMBuckets38_BucketId",
                table: "AppFSMMachines38");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines39_AppFSMBuckets39_BucketId",
                table: "AppFSMMachines39");

            // From 40 upward the pattern is unchanged. Adding or removing a number means touching
            // the matching entry in every block below. Otherwise a table drop meets a live key, or
            // the migration drops a table that does not exist, which a plain DROP TABLE rejects.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines40_AppFSMBuckets40_BucketId",
                table: "AppFSMMachines40");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines41_AppFSMBuckets41_BucketId",
                table: "AppFSMMachines41");

            // 42's bucket key. Its bucket table is dropped in the bucket block only after this and
            // the remaining keys up to 49 are gone.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines42_AppFSMBuckets42_BucketId",
                table: "AppFSMMachines42");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines43_AppFSMBuckets43_BucketId",
                table: "AppFSMMachines43");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines44_AppFSMBuckets44_BucketId",
                table: "AppFSMMachines44");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines45_AppFSMBuckets45_BucketId",
                table: "AppFSMMachines45");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines46_AppFSMBuckets46_BucketId",
                table: "AppFSMMachines46");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines47_AppFSMBuckets47_BucketId",
                table: "AppFSMMachines47");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines48_AppFSMBuckets48_BucketId",
                table: "AppFSMMachines48");

            // Last bucket key, for 49. The range is inclusive at both ends, which gives 25
            // constraints in this block.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines49_AppFSMBuckets49_BucketId",
                table: "AppFSMMachines49");

            // Drops the two foreign keys each machine table holds into its own-numbered
            // AppFSMMachineStates table, CurrentStateId first and SwitchingToStateId second, for
            // 25 through 49. Both must be gone before the end of Up, where each state table is
            // dropped right before its machine table. If either key were left, PostgreSQL would
            // reject dropping the state table while the machine table still referenced it.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMMachineStates25_CurrentStateId",
                table: "AppFSMMachines25");

            // Second key on the same table with the same target. Removing only CurrentStateId
            // would still leave AppFSMMachineStates25 referenced through this column.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMMachineStates25_SwitchingToStateId",
                table: "AppFSMMachines25");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines26_AppFSMMachineStates26_CurrentStateId",
                table: "AppFSMMachines26");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines26_AppFSMMachineStates26_SwitchingToStateId",
                table: "AppFSMMachines26");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines27_AppFSMMachineStates27_CurrentStateId",
                table: "AppFSMMachines27");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines27_AppFSMMachineStates27_SwitchingToStateId",
                table: "AppFSMMachines27");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines28_AppFSMMachineStates28_CurrentStateId",
                table: "AppFSMMachines28");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines28_AppFSMMachineStates28_SwitchingToStateId",
                table: "AppFSMMachines28");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines29_AppFSMMachineStates29_CurrentStateId",
                table: "AppFSMMachines29");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines29_AppFSMMachineStates29_SwitchingToStateId",
                table: "AppFSMMachines29");

            // Pair for 30, matching the bucket key dropped from AppFSMMachines30 in the first
            // block. All three of that table's outgoing keys are now accounted for.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines30_AppFSMMachineStates30_CurrentStateId",
                table: "AppFSMMachines30");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines30_AppFSMMachineStates30_SwitchingToStateId",
                table: "AppFSMMachines30");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines31_AppFSMMachineStates31_CurrentStateId",
                table: "AppFSMMachines31");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines31_AppFSMMachineStates31_SwitchingToStateId",
                table: "AppFSMMachines31");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines32_AppFSMMachineStates32_CurrentStateId",
                table: "AppFSMMachines32");

            // The two constraints of a pair sit on the same table, so their order within the pair
            // does not matter. What matters is that every pair runs before the state-table drops.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines32_AppFSMMachineStates32_SwitchingToStateId",
                table: "AppFSMMachines32");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines33_AppFSMMachineStates33_CurrentStateId",
                table: "AppFSMMachines33");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines33_AppFSMMachineStates33_SwitchingToStateId",
                table: "AppFSMMachines33");

            // Number 34's CurrentStateId key. The column and its values stay in AppFSMMachines34,
            // now unchecked, until that table is dropped as the last step for 34.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines34_AppFSMMachineStates34_CurrentStateId",
                table: "AppFSMMachines34");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines34_AppFSMMachineStates34_SwitchingToStateId",
                table: "AppFSMMachines34");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines35_AppFSMMachineStates35_CurrentStateId",
                table: "AppFSMMachines35");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines35_AppFSMMachineStates35_SwitchingToStateId",
                table: "AppFSMMachines35");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines36_AppFSMMachineStates36_CurrentStateId",
                table: "AppFSMMachines36");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines36_AppFSMMachineStates36_SwitchingToStateId",
                table: "AppFSMMachines36");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines37_AppFSMMachineStates37_CurrentStateId",
                table: "AppFSMMachines37");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines37_AppFSMMachineStates37_SwitchingToStateId",
                table: "AppFSMMachines37");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines38_AppFSMMachineStates38_CurrentStateId",
                table: "AppFSMMachines38");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines38_AppFSMMachineStates38_SwitchingToStateId",
                table: "AppFSMMachines38");

            // 39's pair begins here. Both keys point into AppFSMMachineStates39 and nowhere else,
            // as the names show.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines39_AppFSMMachineStates39_CurrentStateId",
                table: "AppFSMMachines39");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines39_AppFSMMachineStates39_SwitchingToStateId",
                table: "AppFSMMachines39");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines40_AppFSMMachineStates40_CurrentStateId",
                table: "AppFSMMachines40");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines40_AppFSMMachineStates40_SwitchingToStateId",
                table: "AppFSMMachines40");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines41_AppFSMMachineStates41_CurrentStateId",
                table: "AppFSMMachines41");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines41_AppFSMMachineStates41_SwitchingToStateId",
                table: "AppFSMMachines41");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines42_AppFSMMachineStates42_CurrentStateId",
                table: "AppFSMMachines42");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines42_AppFSMMachineStates42_SwitchingToStateId",
                table: "AppFSMMachines42");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines43_AppFSMMachineStates43_CurrentStateId",
                table: "AppFSMMachines43");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines43_AppFSMMachineStates43_SwitchingToStateId",
                table: "AppFSMMachines43");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines44_AppFSMMachineStates44_CurrentStateId",
                table: "AppFSMMachines44");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines44_AppFSMMachineStates44_SwitchingToStateId",
                table: "AppFSMMachines44");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines45_AppFSMMachineStates45_CurrentStateId",
                table: "AppFSMMachines45");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines45_AppFSMMachineStates45_SwitchingToStateId",
                table: "AppFSMMachines45");

            // 46's pair. The block keeps strict alternation, Current then Switching, so a missing
            // entry shows up as a break in the pattern.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines46_AppFSMMachineStates46_CurrentStateId",
                table: "AppFSMMachines46");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines46_AppFSMMachineStates46_SwitchingToStateId",
                table: "AppFSMMachines46");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines47_AppFSMMachineStates47_CurrentStateId",
                table: "AppFSMMachines47");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines47_AppFSMMachineStates47_SwitchingToStateId",
                table: "AppFSMMachines47");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines48_AppFSMMachineStates48_CurrentStateId",
                table: "AppFSMMachines48");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines48_AppFSMMachineStates48_SwitchingToStateId",
                table: "AppFSMMachines48");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines49_AppFSMMachineStates49_CurrentStateId",
                table: "AppFSMMachines49");

            // Closes the state-key block with the SwitchingToStateId key of 49. That makes 50
            // state keys here and 75 foreign keys in total before the first table drop.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines49_AppFSMMachineStates49_SwitchingToStateId",
                table: "AppFSMMachines49");

            // Table drops begin here. Each DropTable issues a plain DROP TABLE, which removes the
            // table with its rows, indexes and any foreign keys it declares. It fails if another
            // table's foreign key still references it or if the table does not exist. The
            // AppCacheEntryTag tables 25 through 49 go first, ahead of AppCacheEntries and
            // AppCacheTags with the same numbers.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag25");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag26");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag27");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag28");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag29");

            // AppCacheEntryTag30 is dropped here, well before AppCacheEntries30 and AppCacheTags30
            // in the cache block below. If it holds foreign keys to either of them, this order is
            // what lets those two drops succeed.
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

            // Number 39's cache link table. Its rows are discarded with it, and nothing in this
            // migration copies them elsewhere first.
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

            // Last cache-entry link table. The machine link tables follow.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag49");

            // AppFSMMachineTag 25 through 49 are dropped long before the AppFSMMachines tables of
            // the same numbers, which are the very last drops in Up.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag25");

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

            // 35's machine link table. The same number's machine table survives until its state
            // table has gone at the end.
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

            // End of the machine link tables, 25 in all.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag49");

            // AppJobTag 25 through 49 go next, ahead of the AppJobs and AppJobQueueTags tables of
            // the same numbers further down.
            migrationBuilder.DropTable(
                name: "AppJobTag25");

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

            // 37's job link table. Like the other link tables, it is gone before any job, queue or
            // cache table of its number is touched.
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

            // Last job link table. 75 link tables have now been dropped across the three groups.
            migrationBuilder.DropTable(
                name: "AppJobTag49");

            // The entries and tags tables of each cache number are dropped as a pair, entries
            // first, 25 through 49. Both come after the AppCacheEntryTag tables and before
            // AppCaches, which has its own block further down. Anything still referencing one of
            // these tables at this point would make its drop fail.
            migrationBuilder.DropTable(
                name: "AppCacheEntries25");

            // AppCacheTags25 follows, so both of number 25's cache tables are gone before any of
            // number 26's is touched.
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

            // For 35, entries then tags. The pattern repeats without gaps up to 49.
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

            // 40's entries table. Its tags table comes next, and AppCaches40 only in the block
            // after the job tables.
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

            // Closes the cache pairs, with 50 tables dropped in this block.
            migrationBuilder.DropTable(
                name: "AppCacheTags49");

            // AppFSMBucketTags 25 through 49 are dropped before AppFSMBuckets, which the bucket
            // block near the end removes once the machine keys and these tag tables are gone.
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

            // 35's bucket tag table. AppFSMBuckets35 stays until after the caches and job queues
            // are gone.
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

            // Last bucket tag table.
            migrationBuilder.DropTable(
                name: "AppFSMBucketTags49");

            // Job-queue tags and jobs alternate by number, queue tags first, then jobs. AppJobTag
            // of the same number was already dropped above, and AppJobQueues waits for its own
            // block after the caches.
            migrationBuilder.DropTable(
                name: "AppJobQueueTags25");

            // AppJobs25 goes right after its queue tags, still ahead of AppJobQueues25.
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

            // 36's queue tag table. As with every pair here, the jobs table of the same number
            // follows immediately.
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

            // 40's job tables are both dropped before AppJobQueues40, so the queue tables come
            // last among the job-related drops.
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

            // Last job table, with 50 drops in this block.
            migrationBuilder.DropTable(
                name: "AppJobs49");

            // AppCaches 25 through 49 are dropped only after every entry, tag and link table of
            // the same number. None of the cache tables listed earlier is left to reference them.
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

            // 40's cache table. The same number's entries, tags and entry links went in the
            // earlier blocks.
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

            // AppJobQueues 25 through 49 follow once all job, job-tag and queue-tag tables of the
            // same number have been dropped above.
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

            // 40's queue table. Its jobs, job links and queue tags are already gone.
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

            // Last queue table. Only the state-machine tables remain.
            migrationBuilder.DropTable(
                name: "AppJobQueues49");

            // AppFSMBuckets 25 through 49 can be dropped here because the BucketId keys from the
            // machine tables were removed at the top of Up, and the bucket tag and machine tag
            // tables are already gone. Without that first block, this drop would fail on
            // AppFSMBuckets25 while AppFSMMachines25 still exists.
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

            // 38's bucket table. Its machine table still exists at this point but no longer holds
            // a key into it.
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

            // Last bucket table.
            migrationBuilder.DropTable(
                name: "AppFSMBuckets49");

            // Each state table is dropped just before its machine table, 25 through 49. That order
            // depends on the CurrentStateId and SwitchingToStateId keys dropped in the second
            // block. With them still in place, PostgreSQL would refuse this drop while
            // AppFSMMachines25 exists.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates25");

            // The machine table goes last for each number, and its remaining constraints and
            // indexes go with it.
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

            // For 30, this pair is the last of that number: its bucket key, two state keys, link
            // tables and bucket table are all already gone.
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

            // 40's state table, dropped before AppFSMMachines40 by the same rule as every other
            // number.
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

            // 47's machine table. Only 48 and 49 remain after it.
            migrationBuilder.DropTable(
                name: "AppFSMMachines47");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates48");

            migrationBuilder.DropTable(
                name: "AppFSMMachines48");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates49");

            // Final drop, leaving none of the numbered 25 through 49 tables listed here. EF Core
            // records this migration's ID in its history table together with these commands. It
            // normally runs a migration's commands in one transaction, and PostgreSQL can roll
            // back DDL, so a failure on any drop undoes the earlier ones instead of leaving the
            // schema half changed.
            migrationBuilder.DropTable(
                name: "AppFSMMachines49");
        }
    }
}
