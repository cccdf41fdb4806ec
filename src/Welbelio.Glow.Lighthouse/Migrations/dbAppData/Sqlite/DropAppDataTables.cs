/*
 * Drops 325 tables from the SQLite app-data schema that belongs to dbAppDataSchemaContext_Sqlite.
 * They fall into thirteen table families, each numbered with the suffixes 25 through 49. The
 * DbContext attribute ties this migration to that context, so it is only picked up when that
 * context's migrations run. The Migration attribute supplies the ID that EF Core orders migrations
 * by and records in its history table. Up only queues DropTable operations on the
 * MigrationBuilder; EF Core turns them into SQL and runs them in the listed sequence when the
 * migration is applied, starting with the families whose names end in Tag and ending with the
 * machine tables.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_Sqlite))]
    [Migration("20250704054049_v1")]
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Drops run strictly top to bottom, so this run of 25 AppCacheEntryTag tables
            // (suffixes 25 to 49) is gone before any AppCacheEntries or AppCacheTags table of the
            // same suffix is touched. For suffix 25 that means this drop, the 1st of 325, precedes
            // AppCacheEntries25, the 76th. Keep that relative order when adding or removing a
            // suffix.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag25");

            // The suffix climbs by one per call with no gaps. Removing a suffix here without
            // removing the matching drop in each of the other twelve families leaves those
            // families' tables of that suffix in the database after the migration.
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

            // Each call becomes a plain DROP TABLE statement with no IF EXISTS guard. If a named
            // table is absent, for example AppCacheEntryTag37 after a manual removal, SQLite
            // reports an error and the migration stops at that statement. EF Core runs a
            // migration's commands inside a transaction by default, so the earlier drops are
            // rolled back and the migration is not recorded as applied.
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

            // Suffix 49 closes the range in every family, giving 49 - 25 + 1 = 25 tables per
            // family.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag49");

            // The AppFSMMachineTag run follows the same 25 to 49 pattern. It is placed far ahead
            // of AppFSMMachineStates and AppFSMMachines, which are the last drops in Up.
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

            // Dropping a table in SQLite also removes its indexes and triggers, so these drops
            // need no separate DropIndex calls before them.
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

            // AppJobTag tables are cleared in this third run, ahead of AppJobQueueTags and AppJobs
            // further down, which drop in alternating pairs per suffix.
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

            // Rows in these tables are deleted along with the tables. Nothing in Up copies data
            // elsewhere first, so applying this migration discards everything stored under
            // suffixes 25 to 49 in every family listed.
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

            // AppJobTag49 ends the three Tag runs, 75 drops in total. From here the sequence
            // switches from single-family runs to pairs interleaved by suffix.
            migrationBuilder.DropTable(
                name: "AppJobTag49");

            // Cache tables now go in pairs: for each suffix n from 25 to 49, AppCacheEntries n is
            // dropped and then AppCacheTags n, before moving on to n + 1. The sequence is
            // AppCacheEntries25, AppCacheTags25, AppCacheEntries26, AppCacheTags26, and so on. The
            // matching AppCaches n waits for its own run after all the pairs.
            migrationBuilder.DropTable(
                name: "AppCacheEntries25");

            // AppCacheTags25 comes right after AppCacheEntries25 but before AppCacheEntries26, so
            // the pair for one suffix is complete before the next suffix starts.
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

            // The pair for suffix 34 starts here, after nine earlier pairs (18 drops) in this run.
            // Counting positions this way makes it easy to check that no suffix was skipped or
            // doubled when editing.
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

            // AppCacheTags49 ends the pair run at 50 drops: 25 suffixes times two tables.
            migrationBuilder.DropTable(
                name: "AppCacheTags49");

            // AppFSMBucketTags tables form a single-family run again, 25 drops. All of them
            // precede the AppFSMBuckets run further on, so for every suffix the bucket tag table
            // is dropped before its bucket table.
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

            // EF Core sends these statements to SQLite one at a time in this order. The sequence
            // written here is exactly the sequence executed, so moving a line moves the moment
            // that table disappears.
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

            // Job queue tags and jobs alternate by suffix, like the cache pairs: AppJobQueueTags
            // n, then AppJobs n, for n from 25 to 49. Both come before the AppJobQueues run, so
            // for suffix 25 the order is AppJobTag25, AppJobQueueTags25, AppJobs25 and finally
            // AppJobQueues25.
            migrationBuilder.DropTable(
                name: "AppJobQueueTags25");

            // AppJobs25 follows its queue-tag table directly. AppJobTag25 has already been dropped
            // in the third run.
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

            // In the pair for suffix 37, as in every pair here, the queue-tag table comes first.
            // Swapping the two lines of a pair changes the order SQLite sees them in.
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

            // AppJobs49 ends the job pairs at 50 drops. After it come the runs for AppCaches,
            // AppJobQueues and AppFSMBuckets, then the machine pairs.
            migrationBuilder.DropTable(
                name: "AppJobs49");

            // AppCaches tables are dropped only after every AppCacheEntryTag, AppCacheEntries and
            // AppCacheTags table of all suffixes. For suffix 25 this is the 201st drop of 325,
            // well after AppCacheEntryTag25 (1st) and AppCacheEntries25 (76th).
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

            // SQLite matches table names without regard to ASCII letter case, but otherwise the
            // name must match an existing table exactly. A table stored under a different name for
            // this suffix would make the drop fail.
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

            // AppCaches49 closes this run, which spans drops 201 through 225.
            migrationBuilder.DropTable(
                name: "AppCaches49");

            // AppJobQueues tables follow the job tags and job pairs, so for any suffix n the queue
            // table is the last job-related table dropped. With n = 40, AppJobTag40,
            // AppJobQueueTags40 and AppJobs40 are all gone before AppJobQueues40.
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

            // AppFSMBuckets tables come after the AppFSMBucketTags run. AppFSMBuckets25 is drop
            // 251, while AppFSMBucketTags25 was drop 126.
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

            // The last run pairs machine states with machines: AppFSMMachineStates n, then
            // AppFSMMachines n, for each suffix. AppFSMMachineTag n was already dropped in the
            // second run. For suffix 25 the three drops are numbers 26, 276 and 277.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates25");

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

            // AppFSMMachines37 is drop 301 of 325. The line before it shows that, within a suffix,
            // the states table precedes its machine table.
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

            // AppFSMMachines49 is the 325th and final drop. Once it succeeds, EF Core records the
            // migration ID in its history table, so this Up is not applied again to the same
            // database.
            migrationBuilder.DropTable(
                name: "AppFSMMachines49");
        }
    }
}
