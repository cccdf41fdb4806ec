/*
 * Reverses this migration on MySQL by removing every constraint and table it names, and none of
 * their rows are kept. The schema is split into fifty numbered copies, suffixes 0 to 49, of
 * thirteen table families for state machines, caches and jobs, plus one unnumbered AppMutexes
 * table. Each foreign key removed here links tables with the same suffix. Down first removes the
 * 150 foreign keys held by the AppFSMMachines tables, so that AppFSMBuckets and
 * AppFSMMachineStates tables can be dropped before the machine tables that pointed at them. It
 * then drops 651 tables family by family, with tag tables ahead of the tables their names combine.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // EF Core runs Down when the database is moved back past this migration. Each call
            // only records an operation on migrationBuilder, and EF turns the recorded operations
            // into MySQL statements and runs them in the same order, so the order of calls is the
            // order the server sees. This first run removes the BucketId constraint from each
            // AppFSMMachines table, one per suffix. Each name reads dependent table, principal
            // table, column: for suffix 0 the link is from AppFSMMachines0.BucketId to
            // AppFSMBuckets0.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines0_AppFSMBuckets0_BucketId",
                table: "AppFSMMachines0");

            // The name string must equal the constraint's name in the database letter for letter.
            // MySQL answers an unknown name with an error, EF stops, and no later operation runs.
            // MySQL commits each schema statement on its own, so whatever ran before the failure
            // stays in effect. Here that is the suffix 0 constraint, and a second run of Down
            // would stop at the very first call because that constraint is already gone.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines1_AppFSMBuckets1_BucketId",
                table: "AppFSMMachines1");

            // Suffixes follow string order, not numeric order, so 10 comes right after 1 and the
            // ten values 10 to 19 sit between 1 and 2. The order has no effect in this run,
            // because each call alters a different constraint and none needs another to have run
            // first.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines10_AppFSMBuckets10_BucketId",
                table: "AppFSMMachines10");

            // Dropping a constraint in MySQL leaves the index on its column in place. MySQL
            // requires an index on a foreign key column and creates one if none exists, so
            // AppFSMMachines11 keeps an index on BucketId. That index goes only when the table
            // itself is dropped near the end of Down, so no separate DropIndex call is needed.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines11_AppFSMBuckets11_BucketId",
                table: "AppFSMMachines11");

            // After this call nothing checks BucketId values in AppFSMMachines12 against
            // AppFSMBuckets12. The rest of Down never reads or writes rows; it only removes
            // constraints and tables, so unchecked values are never looked at before both tables
            // are dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines12_AppFSMBuckets12_BucketId",
                table: "AppFSMMachines12");

            // Each constraint links two tables with the same suffix, here AppFSMMachines13 and
            // AppFSMBuckets13, and no call in Down removes a link across suffixes. Adding or
            // removing a suffix therefore means one call in this run, two in the next, and one in
            // each of the thirteen table runs.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines13_AppFSMBuckets13_BucketId",
                table: "AppFSMMachines13");

            // The count works out as fifty suffixes times one BucketId constraint, giving fifty
            // calls here, plus fifty times two state constraints, giving a hundred in the next
            // run. That makes 150 constraint removals before the first DropTable.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines14_AppFSMBuckets14_BucketId",
                table: "AppFSMMachines14");

            // Down never switches off MySQL's foreign key checks. Removing a constraint first is
            // therefore the only thing that lets a referenced table be dropped while the table
            // pointing at it still exists, and that is what these calls provide.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines15_AppFSMBuckets15_BucketId",
                table: "AppFSMMachines15");

            // DropForeignKey takes the table that holds the constraint, not the one it points to.
            // Passing AppFSMBuckets16 here would make MySQL look for the constraint on the wrong
            // table, raise an error and end Down at this call.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines16_AppFSMBuckets16_BucketId",
                table: "AppFSMMachines16");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines17_AppFSMBuckets17_BucketId",
                table: "AppFSMMachines17");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines18_AppFSMBuckets18_BucketId",
                table: "AppFSMMachines18");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines19_AppFSMBuckets19_BucketId",
                table: "AppFSMMachines19");

            // Suffix 2 is the thirteenth entry in string order, after 0, 1 and the ten values 10
            // to 19. In this run and every later run, the suffix 2 call therefore comes after the
            // suffix 19 call.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines2_AppFSMBuckets2_BucketId",
                table: "AppFSMMachines2");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines20_AppFSMBuckets20_BucketId",
                table: "AppFSMMachines20");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines21_AppFSMBuckets21_BucketId",
                table: "AppFSMMachines21");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines22_AppFSMBuckets22_BucketId",
                table: "AppFSMMachines22");

            // Tracing suffix 23 through Down shows its whole path. This call removes its BucketId
            // link, and the next run removes its CurrentStateId and SwitchingToStateId links. The
            // table runs then drop AppCacheEntryTag23, AppFSMMachineTag23, AppJobTag23,
            // AppCacheEntries23, AppCacheTags23, AppFSMBucketTags23, AppJobQueueTags23, AppJobs23,
            // AppCaches23, AppJobQueues23, AppFSMBuckets23, AppFSMMachineStates23 and
            // AppFSMMachines23, in that order: three constraints and thirteen tables in all.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines23_AppFSMBuckets23_BucketId",
                table: "AppFSMMachines23");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines24_AppFSMBuckets24_BucketId",
                table: "AppFSMMachines24");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMBuckets25_BucketId",
                table: "AppFSMMachines25");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines26_AppFSMBuckets26_BucketId",
                table: "AppFSMMachines26");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines27_AppFSMBuckets27_BucketId",
                table: "AppFSMMachines27");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines28_AppFSMBuckets28_BucketId",
                table: "AppFSMMachines28");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines29_AppFSMBuckets29_BucketId",
                table: "AppFSMMachines29");

            // Suffix 3 is the 24th entry in string order: 0, 1, 10 to 19, 2 and 20 to 29 make up
            // the 23 before it.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines3_AppFSMBuckets3_BucketId",
                table: "AppFSMMachines3");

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

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines35_AppFSMBuckets35_BucketId",
                table: "AppFSMMachines35");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines36_AppFSMBuckets36_BucketId",
                table: "AppFSMMachines36");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines37_AppFSMBuckets37_BucketId",
                table: "AppFSMMachines37");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines38_AppFSMBuckets38_BucketId",
                table: "AppFSMMachines38");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines39_AppFSMBuckets39_BucketId",
                table: "AppFSMMachines39");

            // Suffix 4 is the 35th entry, and 40 to 49 follow it as the 36th to 45th. That puts
            // suffix 49 well before the single-digit suffixes 5 to 9 that close the run.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines4_AppFSMBuckets4_BucketId",
                table: "AppFSMMachines4");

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

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines49_AppFSMBuckets49_BucketId",
                table: "AppFSMMachines49");

            // Suffix 5 is the 46th entry. No two-digit suffix below 50 starts with 5 to 9, so
            // these five suffixes close each run one after another. In string order a suffix 50
            // would sort between 5 and 6, not after 49.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines5_AppFSMBuckets5_BucketId",
                table: "AppFSMMachines5");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines6_AppFSMBuckets6_BucketId",
                table: "AppFSMMachines6");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines7_AppFSMBuckets7_BucketId",
                table: "AppFSMMachines7");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines8_AppFSMBuckets8_BucketId",
                table: "AppFSMMachines8");

            // This is the last BucketId constraint. After it, none of the AppFSMMachines tables
            // holds a BucketId link to an AppFSMBuckets table, which lets the AppFSMBuckets tables
            // be dropped further down while the AppFSMMachines tables still exist.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines9_AppFSMBuckets9_BucketId",
                table: "AppFSMMachines9");

            // The second run removes two constraints from each AppFSMMachines table, on
            // CurrentStateId and SwitchingToStateId, and both point at the AppFSMMachineStates
            // table with the same suffix. Both must go before that states table is dropped,
            // because near the end of Down each AppFSMMachineStates table is dropped immediately
            // before its AppFSMMachines table, not after it.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines0_AppFSMMachineStates0_CurrentStateId",
                table: "AppFSMMachines0");

            // Removing only the CurrentStateId constraint would not be enough. While the
            // SwitchingToStateId constraint remains, AppFSMMachines0 still references
            // AppFSMMachineStates0, and MySQL would refuse to drop the states table.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines0_AppFSMMachineStates0_SwitchingToStateId",
                table: "AppFSMMachines0");

            // The constraints come in pairs per suffix, CurrentStateId first. The pairs follow the
            // same string order as the first run, so suffix 1 is followed by suffix 10.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines1_AppFSMMachineStates1_CurrentStateId",
                table: "AppFSMMachines1");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines1_AppFSMMachineStates1_SwitchingToStateId",
                table: "AppFSMMachines1");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines10_AppFSMMachineStates10_CurrentStateId",
                table: "AppFSMMachines10");

            // These constraints sit on different columns from the BucketId constraint on the same
            // table, so removing them does not depend on the first run. The two runs could swap
            // places without changing the end state.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines10_AppFSMMachineStates10_SwitchingToStateId",
                table: "AppFSMMachines10");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines11_AppFSMMachineStates11_CurrentStateId",
                table: "AppFSMMachines11");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines11_AppFSMMachineStates11_SwitchingToStateId",
                table: "AppFSMMachines11");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines12_AppFSMMachineStates12_CurrentStateId",
                table: "AppFSMMachines12");

            // The pair for suffix 12 is the fifth in this run, because 0, 1, 10 and 11 come before
            // it. That puts its CurrentStateId call at the ninth position of the run, or the 59th
            // constraint removal overall.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines12_AppFSMMachineStates12_SwitchingToStateId",
                table: "AppFSMMachines12");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines13_AppFSMMachineStates13_CurrentStateId",
                table: "AppFSMMachines13");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines13_AppFSMMachineStates13_SwitchingToStateId",
                table: "AppFSMMachines13");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines14_AppFSMMachineStates14_CurrentStateId",
                table: "AppFSMMachines14");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines14_AppFSMMachineStates14_SwitchingToStateId",
                table: "AppFSMMachines14");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines15_AppFSMMachineStates15_CurrentStateId",
                table: "AppFSMMachines15");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines15_AppFSMMachineStates15_SwitchingToStateId",
                table: "AppFSMMachines15");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines16_AppFSMMachineStates16_CurrentStateId",
                table: "AppFSMMachines16");

            // Dropping a constraint changes no data in AppFSMMachines16. Its CurrentStateId and
            // SwitchingToStateId values stay as they were and are lost only when the table is
            // dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines16_AppFSMMachineStates16_SwitchingToStateId",
                table: "AppFSMMachines16");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines17_AppFSMMachineStates17_CurrentStateId",
                table: "AppFSMMachines17");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines17_AppFSMMachineStates17_SwitchingToStateId",
                table: "AppFSMMachines17");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines18_AppFSMMachineStates18_CurrentStateId",
                table: "AppFSMMachines18");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines18_AppFSMMachineStates18_SwitchingToStateId",
                table: "AppFSMMachines18");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines19_AppFSMMachineStates19_CurrentStateId",
                table: "AppFSMMachines19");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines19_AppFSMMachineStates19_SwitchingToStateId",
                table: "AppFSMMachines19");

            // Suffix 2 again comes after 19, as the thirteenth pair, which places its two calls at
            // positions 25 and 26 of this run.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines2_AppFSMMachineStates2_CurrentStateId",
                table: "AppFSMMachines2");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines2_AppFSMMachineStates2_SwitchingToStateId",
                table: "AppFSMMachines2");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines20_AppFSMMachineStates20_CurrentStateId",
                table: "AppFSMMachines20");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines20_AppFSMMachineStates20_SwitchingToStateId",
                table: "AppFSMMachines20");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines21_AppFSMMachineStates21_CurrentStateId",
                table: "AppFSMMachines21");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines21_AppFSMMachineStates21_SwitchingToStateId",
                table: "AppFSMMachines21");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines22_AppFSMMachineStates22_CurrentStateId",
                table: "AppFSMMachines22");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines22_AppFSMMachineStates22_SwitchingToStateId",
                table: "AppFSMMachines22");

            // This pair completes the three constraint removals for suffix 23. The thirteen
            // DropTable calls for that suffix are all that remain.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines23_AppFSMMachineStates23_CurrentStateId",
                table: "AppFSMMachines23");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines23_AppFSMMachineStates23_SwitchingToStateId",
                table: "AppFSMMachines23");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines24_AppFSMMachineStates24_CurrentStateId",
                table: "AppFSMMachines24");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines24_AppFSMMachineStates24_SwitchingToStateId",
                table: "AppFSMMachines24");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines25_AppFSMMachineStates25_CurrentStateId",
                table: "AppFSMMachines25");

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

            // Nothing is read or copied in this run. It only detaches the link between a machine
            // table and its states table, and every other part of the schema stays as it was until
            // the table runs begin.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines3_AppFSMMachineStates3_CurrentStateId",
                table: "AppFSMMachines3");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines3_AppFSMMachineStates3_SwitchingToStateId",
                table: "AppFSMMachines3");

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

            // MySQL keeps the index on CurrentStateId when the constraint is dropped. The index
            // disappears together with AppFSMMachines4 when that table is dropped, so Down has no
            // index-dropping step of its own.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines4_AppFSMMachineStates4_CurrentStateId",
                table: "AppFSMMachines4");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines4_AppFSMMachineStates4_SwitchingToStateId",
                table: "AppFSMMachines4");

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

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines49_AppFSMMachineStates49_SwitchingToStateId",
                table: "AppFSMMachines49");

            // For suffix 5, the 46th entry, this call is the 91st in its run and the 141st
            // operation of Down. If it failed, the 140 removals before it would stay committed,
            // and the database would be left between schemas.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines5_AppFSMMachineStates5_CurrentStateId",
                table: "AppFSMMachines5");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines5_AppFSMMachineStates5_SwitchingToStateId",
                table: "AppFSMMachines5");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines6_AppFSMMachineStates6_CurrentStateId",
                table: "AppFSMMachines6");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines6_AppFSMMachineStates6_SwitchingToStateId",
                table: "AppFSMMachines6");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines7_AppFSMMachineStates7_CurrentStateId",
                table: "AppFSMMachines7");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines7_AppFSMMachineStates7_SwitchingToStateId",
                table: "AppFSMMachines7");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines8_AppFSMMachineStates8_CurrentStateId",
                table: "AppFSMMachines8");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines8_AppFSMMachineStates8_SwitchingToStateId",
                table: "AppFSMMachines8");

            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines9_AppFSMMachineStates9_CurrentStateId",
                table: "AppFSMMachines9");

            // This is the last constraint removal and the 150th operation. The DropTable calls
            // that follow contain no further DropForeignKey, so their order alone must respect any
            // link still present between the tables.
            migrationBuilder.DropForeignKey(
                name: "FK_AppFSMMachines9_AppFSMMachineStates9_SwitchingToStateId",
                table: "AppFSMMachines9");

            // The table runs begin here. MySQL's DROP TABLE removes a table's rows and indexes and
            // any constraints that table holds, and the data is kept nowhere. A table can be
            // dropped whatever constraints it holds on others, but MySQL refuses to drop a table
            // that another table's constraint still points at. That is why tag tables go first:
            // each AppCacheEntryTag table goes before the AppCacheEntries and AppCacheTags tables,
            // so any link from it to them is gone by the time those are reached.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag0");

            // The table runs issue 651 DropTable calls: thirteen suffixed families of fifty tables
            // each, plus the single AppMutexes table.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag1");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag10");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag11");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag12");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag13");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag14");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag15");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag16");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag17");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag18");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag19");

            // Within each family the suffixes again follow string order, so AppCacheEntryTag2 is
            // the thirteenth of its fifty tables and comes after AppCacheEntryTag19.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag2");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag20");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag21");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag22");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag23");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag24");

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
                name: "AppCacheEntryTag3");

            // As with the constraints, the table name must match the database exactly. A missing
            // table ends Down with an error at this call, and the tables dropped before it stay
            // dropped.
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
                name: "AppCacheEntryTag4");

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

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag5");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag6");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag7");

            migrationBuilder.DropTable(
                name: "AppCacheEntryTag8");

            // With all fifty AppCacheEntryTag tables gone, none of them can hold a link to any
            // AppCacheEntries or AppCacheTags table. The paired cache run further down depends on
            // this.
            migrationBuilder.DropTable(
                name: "AppCacheEntryTag9");

            // The AppFSMMachineTag tables go next, long before the AppFSMMachines tables, which
            // are the last to be dropped. Any link from a machine tag table to a machine table
            // therefore vanishes with the tag table and needs no DropForeignKey of its own.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag0");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag1");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag10");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag11");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag12");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag13");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag14");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag15");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag16");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag17");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag18");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag19");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag2");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag20");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag21");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag22");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag23");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag24");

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

            // As in every run, suffix 3 follows 29 and comes before 30. That makes
            // AppFSMMachineTag3 the 24th of its run.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag3");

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
                name: "AppFSMMachineTag4");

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

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag5");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag6");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag7");

            migrationBuilder.DropTable(
                name: "AppFSMMachineTag8");

            // This is the last machine tag table. The other FSM tables, bucket tags, buckets,
            // states and machines, are dropped later in that order.
            migrationBuilder.DropTable(
                name: "AppFSMMachineTag9");

            // The AppJobTag tables are dropped here, well before the AppJobs tables in a later
            // run. This is the same pattern as the other tag families, placed ahead of the tables
            // their name combines.
            migrationBuilder.DropTable(
                name: "AppJobTag0");

            migrationBuilder.DropTable(
                name: "AppJobTag1");

            migrationBuilder.DropTable(
                name: "AppJobTag10");

            migrationBuilder.DropTable(
                name: "AppJobTag11");

            migrationBuilder.DropTable(
                name: "AppJobTag12");

            migrationBuilder.DropTable(
                name: "AppJobTag13");

            migrationBuilder.DropTable(
                name: "AppJobTag14");

            migrationBuilder.DropTable(
                name: "AppJobTag15");

            migrationBuilder.DropTable(
                name: "AppJobTag16");

            migrationBuilder.DropTable(
                name: "AppJobTag17");

            migrationBuilder.DropTable(
                name: "AppJobTag18");

            migrationBuilder.DropTable(
                name: "AppJobTag19");

            migrationBuilder.DropTable(
                name: "AppJobTag2");

            migrationBuilder.DropTable(
                name: "AppJobTag20");

            migrationBuilder.DropTable(
                name: "AppJobTag21");

            migrationBuilder.DropTable(
                name: "AppJobTag22");

            migrationBuilder.DropTable(
                name: "AppJobTag23");

            migrationBuilder.DropTable(
                name: "AppJobTag24");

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

            // AppJobTag3 goes here, long before AppJobs3 and AppJobQueues3. So if MySQL lists a
            // constraint from this table to either of them, that constraint is removed when this
            // table is dropped.
            migrationBuilder.DropTable(
                name: "AppJobTag3");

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
                name: "AppJobTag4");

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

            migrationBuilder.DropTable(
                name: "AppJobTag5");

            migrationBuilder.DropTable(
                name: "AppJobTag6");

            migrationBuilder.DropTable(
                name: "AppJobTag7");

            migrationBuilder.DropTable(
                name: "AppJobTag8");

            // This is the last AppJobTag table. With it, all three tag families that come before
            // AppMutexes are fully dropped for every suffix, 150 tables in all.
            migrationBuilder.DropTable(
                name: "AppJobTag9");

            // AppMutexes is the only table without a suffix, so it has exactly one call. It sits
            // between the tag runs and the entity runs, and no constraint removed earlier in Down
            // names it.
            migrationBuilder.DropTable(
                name: "AppMutexes");

            // Cache entries and cache tags are dropped in pairs by suffix, AppCacheEntries first
            // and then AppCacheTags. This happens after every AppCacheEntryTag table is gone and
            // before any AppCaches table, so if either table holds a link to its AppCaches table,
            // that link goes with it.
            migrationBuilder.DropTable(
                name: "AppCacheEntries0");

            // MySQL could refuse to drop AppCacheTags0 only if a table still present pointed at
            // it. The AppCacheEntryTag tables, whose name combines cache entry and tag, were
            // removed in the first table run.
            migrationBuilder.DropTable(
                name: "AppCacheTags0");

            migrationBuilder.DropTable(
                name: "AppCacheEntries1");

            migrationBuilder.DropTable(
                name: "AppCacheTags1");

            migrationBuilder.DropTable(
                name: "AppCacheEntries10");

            migrationBuilder.DropTable(
                name: "AppCacheTags10");

            migrationBuilder.DropTable(
                name: "AppCacheEntries11");

            migrationBuilder.DropTable(
                name: "AppCacheTags11");

            migrationBuilder.DropTable(
                name: "AppCacheEntries12");

            migrationBuilder.DropTable(
                name: "AppCacheTags12");

            migrationBuilder.DropTable(
                name: "AppCacheEntries13");

            migrationBuilder.DropTable(
                name: "AppCacheTags13");

            migrationBuilder.DropTable(
                name: "AppCacheEntries14");

            migrationBuilder.DropTable(
                name: "AppCacheTags14");

            migrationBuilder.DropTable(
                name: "AppCacheEntries15");

            migrationBuilder.DropTable(
                name: "AppCacheTags15");

            migrationBuilder.DropTable(
                name: "AppCacheEntries16");

            migrationBuilder.DropTable(
                name: "AppCacheTags16");

            migrationBuilder.DropTable(
                name: "AppCacheEntries17");

            migrationBuilder.DropTable(
                name: "AppCacheTags17");

            migrationBuilder.DropTable(
                name: "AppCacheEntries18");

            migrationBuilder.DropTable(
                name: "AppCacheTags18");

            migrationBuilder.DropTable(
                name: "AppCacheEntries19");

            migrationBuilder.DropTable(
                name: "AppCacheTags19");

            // This run has a hundred calls, two per suffix. The suffix 2 pair is the thirteenth,
            // so its calls are the 25th and 26th of the run.
            migrationBuilder.DropTable(
                name: "AppCacheEntries2");

            migrationBuilder.DropTable(
                name: "AppCacheTags2");

            migrationBuilder.DropTable(
                name: "AppCacheEntries20");

            migrationBuilder.DropTable(
                name: "AppCacheTags20");

            migrationBuilder.DropTable(
                name: "AppCacheEntries21");

            migrationBuilder.DropTable(
                name: "AppCacheTags21");

            migrationBuilder.DropTable(
                name: "AppCacheEntries22");

            migrationBuilder.DropTable(
                name: "AppCacheTags22");

            migrationBuilder.DropTable(
                name: "AppCacheEntries23");

            migrationBuilder.DropTable(
                name: "AppCacheTags23");

            migrationBuilder.DropTable(
                name: "AppCacheEntries24");

            migrationBuilder.DropTable(
                name: "AppCacheTags24");

            migrationBuilder.DropTable(
                name: "AppCacheEntries25");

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

            // Dropping AppCacheEntries3 also removes any index or constraint it holds. No later
            // call in Down needs to clean up anything on it.
            migrationBuilder.DropTable(
                name: "AppCacheEntries3");

            migrationBuilder.DropTable(
                name: "AppCacheTags3");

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
                name: "AppCacheEntries4");

            migrationBuilder.DropTable(
                name: "AppCacheTags4");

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

            // Suffix 49 is the 45th pair, calls 89 and 90 of the run. The pairs for suffixes 5 to
            // 9 still follow.
            migrationBuilder.DropTable(
                name: "AppCacheEntries49");

            migrationBuilder.DropTable(
                name: "AppCacheTags49");

            migrationBuilder.DropTable(
                name: "AppCacheEntries5");

            migrationBuilder.DropTable(
                name: "AppCacheTags5");

            migrationBuilder.DropTable(
                name: "AppCacheEntries6");

            migrationBuilder.DropTable(
                name: "AppCacheTags6");

            migrationBuilder.DropTable(
                name: "AppCacheEntries7");

            migrationBuilder.DropTable(
                name: "AppCacheTags7");

            migrationBuilder.DropTable(
                name: "AppCacheEntries8");

            migrationBuilder.DropTable(
                name: "AppCacheTags8");

            migrationBuilder.DropTable(
                name: "AppCacheEntries9");

            // This ends the paired cache run. At this point the only cache tables left are the
            // fifty AppCaches tables, which have a run of their own further down.
            migrationBuilder.DropTable(
                name: "AppCacheTags9");

            // The AppFSMBucketTags tables go before the AppFSMBuckets tables, matching the
            // tag-first order used for every other family. Any link from a bucket tag table to its
            // bucket table disappears with it.
            migrationBuilder.DropTable(
                name: "AppFSMBucketTags0");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags1");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags10");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags11");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags12");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags13");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags14");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags15");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags16");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags17");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags18");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags19");

            // AppFSMBucketTags2 comes after AppFSMBucketTags19, the thirteenth of fifty, as in
            // every other run.
            migrationBuilder.DropTable(
                name: "AppFSMBucketTags2");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags20");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags21");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags22");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags23");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags24");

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
                name: "AppFSMBucketTags3");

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
                name: "AppFSMBucketTags4");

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

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags5");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags6");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags7");

            migrationBuilder.DropTable(
                name: "AppFSMBucketTags8");

            // This is the last bucket tag table. After this run the AppFSMBuckets tables are
            // dropped only later, once the job and cache tables are gone.
            migrationBuilder.DropTable(
                name: "AppFSMBucketTags9");

            // Job queue tags and jobs are dropped in pairs by suffix, AppJobQueueTags first and
            // then AppJobs. Both come before the AppJobQueues run, so if either holds a link to
            // its queue table, the link is gone before the queue table is dropped.
            migrationBuilder.DropTable(
                name: "AppJobQueueTags0");

            // AppJobs0 goes long after AppJobTag0. So if the tag table held a link to it, that
            // link had already gone with the tag table.
            migrationBuilder.DropTable(
                name: "AppJobs0");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags1");

            migrationBuilder.DropTable(
                name: "AppJobs1");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags10");

            migrationBuilder.DropTable(
                name: "AppJobs10");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags11");

            migrationBuilder.DropTable(
                name: "AppJobs11");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags12");

            migrationBuilder.DropTable(
                name: "AppJobs12");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags13");

            migrationBuilder.DropTable(
                name: "AppJobs13");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags14");

            migrationBuilder.DropTable(
                name: "AppJobs14");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags15");

            migrationBuilder.DropTable(
                name: "AppJobs15");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags16");

            migrationBuilder.DropTable(
                name: "AppJobs16");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags17");

            migrationBuilder.DropTable(
                name: "AppJobs17");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags18");

            migrationBuilder.DropTable(
                name: "AppJobs18");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags19");

            migrationBuilder.DropTable(
                name: "AppJobs19");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags2");

            // In this paired run, suffix 2 takes the 25th and 26th calls, just as it does in the
            // cache pair run.
            migrationBuilder.DropTable(
                name: "AppJobs2");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags20");

            migrationBuilder.DropTable(
                name: "AppJobs20");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags21");

            migrationBuilder.DropTable(
                name: "AppJobs21");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags22");

            migrationBuilder.DropTable(
                name: "AppJobs22");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags23");

            migrationBuilder.DropTable(
                name: "AppJobs23");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags24");

            migrationBuilder.DropTable(
                name: "AppJobs24");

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
                name: "AppJobQueueTags3");

            migrationBuilder.DropTable(
                name: "AppJobs3");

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
                name: "AppJobQueueTags4");

            // Dropping AppJobs4 also removes the rows it holds, with nothing saved.
            migrationBuilder.DropTable(
                name: "AppJobs4");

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

            migrationBuilder.DropTable(
                name: "AppJobQueueTags5");

            migrationBuilder.DropTable(
                name: "AppJobs5");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags6");

            migrationBuilder.DropTable(
                name: "AppJobs6");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags7");

            migrationBuilder.DropTable(
                name: "AppJobs7");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags8");

            migrationBuilder.DropTable(
                name: "AppJobs8");

            migrationBuilder.DropTable(
                name: "AppJobQueueTags9");

            // This ends the job pair run. The fifty AppJobQueues tables are now the only job
            // tables left, and they are dropped in a later run.
            migrationBuilder.DropTable(
                name: "AppJobs9");

            // The AppCaches tables are dropped only after the cache entries, cache tags and entry
            // tags of every suffix. No other cache table dropped by Down is still present to point
            // at them.
            migrationBuilder.DropTable(
                name: "AppCaches0");

            migrationBuilder.DropTable(
                name: "AppCaches1");

            migrationBuilder.DropTable(
                name: "AppCaches10");

            migrationBuilder.DropTable(
                name: "AppCaches11");

            migrationBuilder.DropTable(
                name: "AppCaches12");

            migrationBuilder.DropTable(
                name: "AppCaches13");

            migrationBuilder.DropTable(
                name: "AppCaches14");

            migrationBuilder.DropTable(
                name: "AppCaches15");

            migrationBuilder.DropTable(
                name: "AppCaches16");

            migrationBuilder.DropTable(
                name: "AppCaches17");

            migrationBuilder.DropTable(
                name: "AppCaches18");

            migrationBuilder.DropTable(
                name: "AppCaches19");

            migrationBuilder.DropTable(
                name: "AppCaches2");

            migrationBuilder.DropTable(
                name: "AppCaches20");

            migrationBuilder.DropTable(
                name: "AppCaches21");

            migrationBuilder.DropTable(
                name: "AppCaches22");

            migrationBuilder.DropTable(
                name: "AppCaches23");

            migrationBuilder.DropTable(
                name: "AppCaches24");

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

            // AppCaches3 is the 24th table of this run, after AppCaches29 and before AppCaches30.
            migrationBuilder.DropTable(
                name: "AppCaches3");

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
                name: "AppCaches4");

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

            migrationBuilder.DropTable(
                name: "AppCaches5");

            migrationBuilder.DropTable(
                name: "AppCaches6");

            migrationBuilder.DropTable(
                name: "AppCaches7");

            migrationBuilder.DropTable(
                name: "AppCaches8");

            // This is the last cache table. Every cache family of all fifty suffixes has now been
            // dropped.
            migrationBuilder.DropTable(
                name: "AppCaches9");

            // The AppJobQueues tables go after every AppJobs and AppJobQueueTags table. So any
            // link those tables held to a queue table is already gone when MySQL checks this drop.
            migrationBuilder.DropTable(
                name: "AppJobQueues0");

            migrationBuilder.DropTable(
                name: "AppJobQueues1");

            migrationBuilder.DropTable(
                name: "AppJobQueues10");

            migrationBuilder.DropTable(
                name: "AppJobQueues11");

            migrationBuilder.DropTable(
                name: "AppJobQueues12");

            migrationBuilder.DropTable(
                name: "AppJobQueues13");

            migrationBuilder.DropTable(
                name: "AppJobQueues14");

            migrationBuilder.DropTable(
                name: "AppJobQueues15");

            migrationBuilder.DropTable(
                name: "AppJobQueues16");

            migrationBuilder.DropTable(
                name: "AppJobQueues17");

            migrationBuilder.DropTable(
                name: "AppJobQueues18");

            migrationBuilder.DropTable(
                name: "AppJobQueues19");

            migrationBuilder.DropTable(
                name: "AppJobQueues2");

            migrationBuilder.DropTable(
                name: "AppJobQueues20");

            migrationBuilder.DropTable(
                name: "AppJobQueues21");

            migrationBuilder.DropTable(
                name: "AppJobQueues22");

            migrationBuilder.DropTable(
                name: "AppJobQueues23");

            migrationBuilder.DropTable(
                name: "AppJobQueues24");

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

            // AppJobQueues3 follows AppJobQueues29, as the string order of suffixes puts it.
            migrationBuilder.DropTable(
                name: "AppJobQueues3");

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
                name: "AppJobQueues4");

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

            migrationBuilder.DropTable(
                name: "AppJobQueues5");

            migrationBuilder.DropTable(
                name: "AppJobQueues6");

            migrationBuilder.DropTable(
                name: "AppJobQueues7");

            migrationBuilder.DropTable(
                name: "AppJobQueues8");

            // This is the last job table. What remains are the AppFSMBuckets, AppFSMMachineStates
            // and AppFSMMachines tables of each suffix.
            migrationBuilder.DropTable(
                name: "AppJobQueues9");

            // The AppFSMBuckets tables can be dropped here, while the AppFSMMachines tables still
            // exist, only because the first constraint run removed every BucketId link. The
            // AppFSMBucketTags tables have also already gone.
            migrationBuilder.DropTable(
                name: "AppFSMBuckets0");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets1");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets10");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets11");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets12");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets13");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets14");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets15");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets16");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets17");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets18");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets19");

            // AppFSMBuckets2 is the thirteenth of fifty in this run, after AppFSMBuckets19.
            migrationBuilder.DropTable(
                name: "AppFSMBuckets2");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets20");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets21");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets22");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets23");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets24");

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
                name: "AppFSMBuckets3");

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
                name: "AppFSMBuckets4");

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

            migrationBuilder.DropTable(
                name: "AppFSMBuckets5");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets6");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets7");

            migrationBuilder.DropTable(
                name: "AppFSMBuckets8");

            // This is the last bucket table. The only FSM tables left are the states and machine
            // tables, dropped in pairs.
            migrationBuilder.DropTable(
                name: "AppFSMBuckets9");

            // States and machines are dropped in pairs by suffix, with AppFSMMachineStates first.
            // That order works only because the second constraint run removed both the
            // CurrentStateId and the SwitchingToStateId links. With either one still in place,
            // MySQL would refuse to drop AppFSMMachineStates0 while AppFSMMachines0 points at it.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates0");

            // The machine table comes last in its pair. Any constraint it still holds, along with
            // its indexes on BucketId, CurrentStateId and SwitchingToStateId, goes with it.
            migrationBuilder.DropTable(
                name: "AppFSMMachines0");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates1");

            migrationBuilder.DropTable(
                name: "AppFSMMachines1");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates10");

            migrationBuilder.DropTable(
                name: "AppFSMMachines10");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates11");

            migrationBuilder.DropTable(
                name: "AppFSMMachines11");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates12");

            migrationBuilder.DropTable(
                name: "AppFSMMachines12");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates13");

            migrationBuilder.DropTable(
                name: "AppFSMMachines13");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates14");

            migrationBuilder.DropTable(
                name: "AppFSMMachines14");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates15");

            migrationBuilder.DropTable(
                name: "AppFSMMachines15");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates16");

            migrationBuilder.DropTable(
                name: "AppFSMMachines16");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates17");

            migrationBuilder.DropTable(
                name: "AppFSMMachines17");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates18");

            migrationBuilder.DropTable(
                name: "AppFSMMachines18");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates19");

            migrationBuilder.DropTable(
                name: "AppFSMMachines19");

            // Suffix 2 is the thirteenth pair here too, its two calls the 25th and 26th of this
            // hundred-call run.
            migrationBuilder.DropTable(
                name: "AppFSMMachineStates2");

            migrationBuilder.DropTable(
                name: "AppFSMMachines2");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates20");

            migrationBuilder.DropTable(
                name: "AppFSMMachines20");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates21");

            migrationBuilder.DropTable(
                name: "AppFSMMachines21");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates22");

            migrationBuilder.DropTable(
                name: "AppFSMMachines22");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates23");

            migrationBuilder.DropTable(
                name: "AppFSMMachines23");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates24");

            migrationBuilder.DropTable(
                name: "AppFSMMachines24");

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
                name: "AppFSMMachineStates3");

            // For suffix 3, dropping AppFSMMachines3 ends its path through Down. Three constraints
            // and thirteen tables were removed for it, matching the trace given for suffix 23.
            migrationBuilder.DropTable(
                name: "AppFSMMachines3");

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
                name: "AppFSMMachineStates4");

            migrationBuilder.DropTable(
                name: "AppFSMMachines4");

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

            // AppFSMMachines43 is dropped as the 39th pair of this run, after suffixes 0 to 42 in
            // string order. Of the suffixes from 40 up, 40 to 42 come before it.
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

            migrationBuilder.DropTable(
                name: "AppFSMMachines49");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates5");

            migrationBuilder.DropTable(
                name: "AppFSMMachines5");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates6");

            migrationBuilder.DropTable(
                name: "AppFSMMachines6");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates7");

            migrationBuilder.DropTable(
                name: "AppFSMMachines7");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates8");

            migrationBuilder.DropTable(
                name: "AppFSMMachines8");

            migrationBuilder.DropTable(
                name: "AppFSMMachineStates9");

            // This last call, for suffix 9, the final entry in string order, is the 801st
            // operation: 150 constraint removals and 651 table drops. Running Down again
            // afterwards fails at its very first call, because that constraint no longer exists.
            migrationBuilder.DropTable(
                name: "AppFSMMachines9");
        }
    }
}
