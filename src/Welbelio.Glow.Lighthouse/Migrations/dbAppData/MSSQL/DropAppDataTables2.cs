/*
 * Removes the SQL Server tables for every numeric suffix from 25 through 49: caches, cache entries
 * and cache tags; jobs, job queues and their tag tables; and FSM buckets, machines, machine states
 * and their tag tables. Up first drops the foreign keys from each AppFSMMachines table to its
 * bucket table and its state table, because those tables are dropped before the machine table that
 * points at them. It then drops tables in dependency order: link tables, then middle tables, then
 * caches, job queues and buckets, and last each machine-state and machine pair. The DbContext
 * attribute ties the migration to the SQL Server schema context.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_MSSQL))]
    [Migration("20250704054107_v1")]
    public partial class DropAppDataTables2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQL Server refuses DROP TABLE on a table that another table's foreign key still
            // references. AppFSMBuckets25 is dropped further down while AppFSMMachines25 still
            // exists, so this constraint has to go first. The name follows EF Core's
            // FK_<dependent>_<principal>_<column> pattern: the BucketId column of AppFSMMachines25
            // pointing at AppFSMBuckets25. It must match the name in the database exactly. ALTER
            // TABLE ... DROP CONSTRAINT fails when no such constraint exists, and that stops the
            // whole migration.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMBuckets25_BucketId",
                table: "AppFSMMachines25");

            // By these names each suffix is a closed set: AppFSMMachines26 points only at
            // AppFSMBuckets26, never at another suffix. This run therefore has one bucket foreign
            // key per machine table, 25 in all for suffixes 25 through 49. Their order among
            // themselves does not matter. What matters is that all of them come before the
            // AppFSMBuckets drops.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines26_AppFSMBuckets26_BucketId",
                table: "AppFSMMachines26");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines27_AppFSMBuckets27_BucketId",
                table: "AppFSMMachines27");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines28_AppFSMBuckets28_BucketId",
                table: "AppFSMMachines28");

            // Trace for suffix 29: this call removes the BucketId link, and the two state links of
            // AppFSMMachines29 follow in the next run. AppFSMBuckets29 goes in the bucket phase,
            // and AppFSMMachineStates29 with AppFSMMachines29 form the last pair for this suffix.
            // Without this line, the later DROP TABLE on AppFSMBuckets29 would fail while
            // AppFSMMachines29 still holds the constraint.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines29_AppFSMBuckets29_BucketId",
                table: "AppFSMMachines29");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines30_AppFSMBuckets30_BucketId",
                table: "AppFSMMachines30");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines31_AppFSMBuckets31_BucketId",
                table: "AppFSMMachines31");

            // The constraint is named together with its owning table because SQL Server removes a
            // constraint through ALTER TABLE on the table that holds it. Here that is the
            // dependent machine table, not the bucket table the key points at.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines32_AppFSMBuckets32_BucketId",
                table: "AppFSMMachines32");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines33_AppFSMBuckets33_BucketId",
                table: "AppFSMMachines33");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines34_AppFSMBuckets34_BucketId",
                table: "AppFSMMachines34");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines35_AppFSMBuckets35_BucketId",
                table: "AppFSMMachines35");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines36_AppFSMBuckets36_BucketId",
                table: "AppFSMMachines36");

            // Only the foreign key goes here. The BucketId column stays in AppFSMMachines37 until
            // the whole table is dropped near the end of Up, and any index on that column goes
            // away with the table. No column or index operation is needed.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines37_AppFSMBuckets37_BucketId",
                table: "AppFSMMachines37");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines38_AppFSMBuckets38_BucketId",
                table: "AppFSMMachines38");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines39_AppFSMBuckets39_BucketId",
                table: "AppFSMMachines39");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines40_AppFSMBuckets40_BucketId",
                table: "AppFSMMachines40");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines41_AppFSMBuckets41_BucketId",
                table: "AppFSMMachines41");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines42_AppFSMBuckets42_BucketId",
                table: "AppFSMMachines42");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines43_AppFSMBuckets43_BucketId",
                table: "AppFSMMachines43");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines44_AppFSMBuckets44_BucketId",
                table: "AppFSMMachines44");

            // Adding or removing a suffix in this migration means changing several places
            // together: the bucket foreign key here, the two state foreign keys below, and one
            // DropTable call in each of the thirteen table families. If the foreign key drop is
            // left out while the table drops stay, the bucket drop fails.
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

            // Last bucket link, for suffix 49. From here on, no AppFSMMachines table in the 25 to
            // 49 range references its bucket table. That is what lets the bucket phase run before
            // the machine tables are dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines49_AppFSMBuckets49_BucketId",
                table: "AppFSMMachines49");

            // Each machine table has two foreign keys into its own states table, one on
            // CurrentStateId and one on SwitchingToStateId. Both must be dropped, because
            // AppFSMMachineStates25 is dropped just before AppFSMMachines25. SQL Server blocks
            // that drop if even one constraint still references the states table.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMMachineStates25_CurrentStateId",
                table: "AppFSMMachines25");

            // This is the second link from AppFSMMachines25 to AppFSMMachineStates25. Dropping
            // only the CurrentStateId constraint above would not be enough, because this one would
            // still block the states table drop. Two foreign keys to the same table get distinct
            // names only through the column part of the name.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMMachineStates25_SwitchingToStateId",
                table: "AppFSMMachines25");

            // From here the pattern repeats per suffix: the CurrentStateId constraint, then the
            // SwitchingToStateId constraint, giving 50 drops for the 25 machine tables. A
            // mismatched number fails at run time, because the constraint is looked up on the
            // named table. For example, 26 in the table name with 27 in the constraint name would
            // fail.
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

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines30_AppFSMMachineStates30_CurrentStateId",
                table: "AppFSMMachines30");

            // Removing these two constraints affects no other suffix. By name, the CurrentStateId
            // and SwitchingToStateId keys of AppFSMMachines30 refer only to AppFSMMachineStates30.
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

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines32_AppFSMMachineStates32_SwitchingToStateId",
                table: "AppFSMMachines32");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines33_AppFSMMachineStates33_CurrentStateId",
                table: "AppFSMMachines33");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines33_AppFSMMachineStates33_SwitchingToStateId",
                table: "AppFSMMachines33");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines34_AppFSMMachineStates34_CurrentStateId",
                table: "AppFSMMachines34");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines34_AppFSMMachineStates34_SwitchingToStateId",
                table: "AppFSMMachines34");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines35_AppFSMMachineStates35_CurrentStateId",
                table: "AppFSMMachines35");

            // As with the bucket links, only the constraints go here. The CurrentStateId and
            // SwitchingToStateId columns of AppFSMMachines35 remain until that table is dropped.
            // Dropping the table removes them along with any other constraint the table still
            // owns.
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

            // Dropping a constraint deletes no rows. The rows of AppFSMMachines41 and
            // AppFSMMachineStates41 stay until their DROP TABLE calls at the end of Up. Between
            // the two steps, SQL Server no longer checks that their state ids point at existing
            // states.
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

            // Last explicit foreign key drop. Only a reference from a machine table to a table
            // dropped before it needs this step. SQL Server removes a table's own constraints
            // together with the table. That is why the tag and link tables below need no
            // DropForeignKey calls of their own.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines49_AppFSMMachineStates49_SwitchingToStateId",
                table: "AppFSMMachines49");

            // Table drops start with the link tables for cache entries, FSM machines and jobs. All
            // three families are removed here, well before AppCacheEntries, AppFSMMachines and
            // AppJobs. Any foreign key they hold towards those tables therefore disappears with
            // the link table before its target is dropped.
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

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag30");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag31");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag32");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag33");

            // Each call issues one DROP TABLE for one name, and the statement fails if the table
            // does not exist. Every table in the 25 to 49 range must exist for this migration to
            // apply, including a table that was already removed by hand.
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

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag49");

            // The AppFSMMachineTag tables go here, far ahead of the AppFSMMachines drops at the
            // end of Up. Moving them below the machine-table drops would break the
            // dependents-first order if they reference those tables.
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

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag49");

            // The AppJobTag tables are dropped before AppJobs by the same rule: dependents first,
            // referenced tables later. Trace for suffix 33: AppJobTag33 goes here, then
            // AppJobQueueTags33 and AppJobs33 in the job pairs, then AppJobQueues33 after that.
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

            migrationBuilder.DropTable(
                name: "AppJobTag49");

            // The cache phase drops entries and tags in pairs per suffix: AppCacheEntries25, then
            // AppCacheTags25. Both come after every AppCacheEntryTag table is gone and before
            // every AppCaches table. This order suits link tables that reference entries and tags,
            // and entries and tags that reference their cache.
            migrationBuilder.DropTable(
                name: "AppCacheEntries25");

            // AppCacheTags25 follows its entries table. For suffix 25 the cache chain runs
            // AppCacheEntryTag25, then AppCacheEntries25 and AppCacheTags25, then AppCaches25.
            // Each table is dropped only after the tables listed before it, which are the ones
            // that could hold references to it.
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

            // The pair layout repeats for every suffix. A new suffix needs both the entries drop
            // and the tags drop here. Otherwise its AppCaches drop below would fail if the
            // leftover table references the cache.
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

            migrationBuilder.DropTable(
                name: "AppCacheTags49");

            // The AppFSMBucketTags tables come before the AppFSMBuckets drops, in the same
            // dependents-first order as the other tag tables. Any reference they hold to a bucket
            // table is removed with them.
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

            // Job queue tags and jobs are dropped in pairs per suffix, both ahead of AppJobQueues.
            // By this point AppJobs has already lost its link table AppJobTag, so that table
            // cannot block its drop.
            migrationBuilder.DropTable(
                name: "AppJobQueueTags25");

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

            migrationBuilder.DropTable(
                name: "AppJobs49");

            // The AppCaches tables follow their entries and tags and are the last cache tables for
            // each suffix. Moving this block above the cache pairs would fail if those tables
            // still reference a cache.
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

            // Each AppJobQueues table follows both the AppJobs and the AppJobQueueTags table of
            // the same suffix, so by now neither of them can block it.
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

            // Buckets are dropped while the machine tables still exist. This works only because
            // the BucketId constraints were removed at the start of Up. Trace for suffix 40:
            // AppFSMBuckets40 goes here, and AppFSMMachines40 goes much later at the end.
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

            migrationBuilder.DropTable(
                name: "AppFSMBuckets49");

            // The final phase drops each suffix's state table just before its machine table. The
            // state table goes first even though the machine table points at it. That is why the
            // CurrentStateId and SwitchingToStateId constraints were dropped explicitly earlier.
            // With them gone, the order within the pair no longer matters for those links.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates25");

            // Dropping AppFSMMachines25 removes its columns and any constraints it still owns. It
            // is the last table for suffix 25, so after this call none of that suffix's FSM, cache
            // or job tables remain.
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

            // Within each phase, suffixes run in ascending order from 25 to 49, but no step
            // depends on that numeric order. Only the phase order is required: foreign keys, link
            // tables, middle tables, root tables, then state and machine pairs.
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

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates49");

            // Last statement of Up. EF Core records the migration ID in the history table only
            // when every operation succeeds. With the SQL Server provider, the operations run
            // inside a transaction by default, so a failing drop rolls back the earlier ones and
            // the database keeps every table.
            migrationBuilder.DropTable(
                name: "AppFSMMachines49");
        }
    }
}
