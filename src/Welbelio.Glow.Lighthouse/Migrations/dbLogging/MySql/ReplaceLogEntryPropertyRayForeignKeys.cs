/*
 * Rebuilds the foreign keys that tie the fifty numbered LogEntryProperty tables to their matching
 * Rays tables, as an Entity Framework Core migration for the MySQL logging schema context. Up
 * works in two phases. It first drops each constraint by name, then adds each one back under the
 * same name, from LogEntryPropertyN.LogRayId to RaysN.Id with cascading delete. Every drop runs
 * before any add, so no name is still taken when it is reused. The fifty indices run from 0 to 49
 * and appear once in each phase, in string order of the table names. Each pair touches only its
 * own two tables.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MySql
{
    [DbContext(typeof(dbLoggingSchemaContext_MySql))]
    [Migration("20250407082932_v1")]
    public partial class ReplaceLogEntryPropertyRayForeignKeys : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping needs only the dependent table and the constraint name, and the call
            // becomes an ALTER TABLE that drops that foreign key. If LogEntryProperty0 has no
            // constraint by this name, MySQL rejects the statement and the migration stops at this
            // step.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0");

            // The calls follow the string order of the table names, so LogEntryProperty1 is
            // followed by LogEntryProperty10 through 19 and only then by LogEntryProperty2. Each
            // index from 0 to 49 still appears exactly once in this phase.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1");

            // Each name joins FK, the dependent table, the principal table and the column with
            // underscores. For index 10 that gives FK_LogEntryProperty10_Rays10_LogRayId, the same
            // string the add for index 10 uses below.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty10_Rays10_LogRayId",
                table: "LogEntryProperty10");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty11_Rays11_LogRayId",
                table: "LogEntryProperty11");

            // This drop alters only LogEntryProperty12. Rays12 appears in the constraint name but
            // is not changed by dropping it.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty12_Rays12_LogRayId",
                table: "LogEntryProperty12");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty13_Rays13_LogRayId",
                table: "LogEntryProperty13");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty14_Rays14_LogRayId",
                table: "LogEntryProperty14");

            // Dropping a foreign key removes only the constraint. The LogRayId column, its values
            // and its index stay in LogEntryProperty15, but rows written before the matching add
            // below are not checked against Rays15.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty15_Rays15_LogRayId",
                table: "LogEntryProperty15");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty16_Rays16_LogRayId",
                table: "LogEntryProperty16");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty17_Rays17_LogRayId",
                table: "LogEntryProperty17");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty18_Rays18_LogRayId",
                table: "LogEntryProperty18");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty19_Rays19_LogRayId",
                table: "LogEntryProperty19");

            // Index 2 follows 19 because of the string order. No drop depends on another, so the
            // order between pairs does not change the result.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty2_Rays2_LogRayId",
                table: "LogEntryProperty2");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty20_Rays20_LogRayId",
                table: "LogEntryProperty20");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty21_Rays21_LogRayId",
                table: "LogEntryProperty21");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty22_Rays22_LogRayId",
                table: "LogEntryProperty22");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty23_Rays23_LogRayId",
                table: "LogEntryProperty23");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty24_Rays24_LogRayId",
                table: "LogEntryProperty24");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty25_Rays25_LogRayId",
                table: "LogEntryProperty25");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty26_Rays26_LogRayId",
                table: "LogEntryProperty26");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty27_Rays27_LogRayId",
                table: "LogEntryProperty27");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty28_Rays28_LogRayId",
                table: "LogEntryProperty28");

            // MySQL commits each ALTER TABLE on its own. If this drop fails, the drops for the
            // indices listed above it stay applied.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty29_Rays29_LogRayId",
                table: "LogEntryProperty29");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty3_Rays3_LogRayId",
                table: "LogEntryProperty3");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty30_Rays30_LogRayId",
                table: "LogEntryProperty30");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty31_Rays31_LogRayId",
                table: "LogEntryProperty31");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty32_Rays32_LogRayId",
                table: "LogEntryProperty32");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty33_Rays33_LogRayId",
                table: "LogEntryProperty33");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty34_Rays34_LogRayId",
                table: "LogEntryProperty34");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty35_Rays35_LogRayId",
                table: "LogEntryProperty35");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty36_Rays36_LogRayId",
                table: "LogEntryProperty36");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty37_Rays37_LogRayId",
                table: "LogEntryProperty37");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty38_Rays38_LogRayId",
                table: "LogEntryProperty38");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty39_Rays39_LogRayId",
                table: "LogEntryProperty39");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty4_Rays4_LogRayId",
                table: "LogEntryProperty4");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty40_Rays40_LogRayId",
                table: "LogEntryProperty40");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty41_Rays41_LogRayId",
                table: "LogEntryProperty41");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty42_Rays42_LogRayId",
                table: "LogEntryProperty42");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty43_Rays43_LogRayId",
                table: "LogEntryProperty43");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty44_Rays44_LogRayId",
                table: "LogEntryProperty44");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty45_Rays45_LogRayId",
                table: "LogEntryProperty45");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty46_Rays46_LogRayId",
                table: "LogEntryProperty46");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty47_Rays47_LogRayId",
                table: "LogEntryProperty47");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty48_Rays48_LogRayId",
                table: "LogEntryProperty48");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty49_Rays49_LogRayId",
                table: "LogEntryProperty49");

            // The single-digit indices 5 to 9 sort after every two-digit name, so they close the
            // drop phase.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty5_Rays5_LogRayId",
                table: "LogEntryProperty5");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty6_Rays6_LogRayId",
                table: "LogEntryProperty6");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty7_Rays7_LogRayId",
                table: "LogEntryProperty7");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty8_Rays8_LogRayId",
                table: "LogEntryProperty8");

            // This is the last drop. From here until the adds below, none of the fifty dependent
            // tables holds a constraint under these names.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty9_Rays9_LogRayId",
                table: "LogEntryProperty9");

            // Re-adding under the same name works only because LogEntryProperty0 lost this
            // constraint above. MySQL requires foreign key names to be unique within a database.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0",
                column: "LogRayId",
                principalTable: "Rays0",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // With foreign key checks on, MySQL checks every existing row of LogEntryProperty1
            // while adding the constraint. A LogRayId with no matching Id in Rays1 makes this step
            // fail. A null LogRayId, if the column allows it, is not checked.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1",
                column: "LogRayId",
                principalTable: "Rays1",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Cascade makes a delete in Rays10 also delete, in the same statement, every
            // LogEntryProperty10 row whose LogRayId equals the deleted Id. For example, deleting
            // the Rays10 row with Id 7 removes each LogEntryProperty10 row holding LogRayId 7.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty10_Rays10_LogRayId",
                table: "LogEntryProperty10",
                column: "LogRayId",
                principalTable: "Rays10",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Id must be indexed in Rays11 and must have a type compatible with LogRayId.
            // Otherwise MySQL refuses to create the constraint.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty11_Rays11_LogRayId",
                table: "LogEntryProperty11",
                column: "LogRayId",
                principalTable: "Rays11",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Only onDelete is given, so the update rule stays at the builder's default of no
            // action. Changing a Rays12 Id that LogEntryProperty12 rows still reference is
            // refused.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty12_Rays12_LogRayId",
                table: "LogEntryProperty12",
                column: "LogRayId",
                principalTable: "Rays12",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty13_Rays13_LogRayId",
                table: "LogEntryProperty13",
                column: "LogRayId",
                principalTable: "Rays13",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // MySQL needs an index on LogRayId in LogEntryProperty14 for the constraint. It reuses
            // the index the drop left in place, or creates one if none exists.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty14_Rays14_LogRayId",
                table: "LogEntryProperty14",
                column: "LogRayId",
                principalTable: "Rays14",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty15_Rays15_LogRayId",
                table: "LogEntryProperty15",
                column: "LogRayId",
                principalTable: "Rays15",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // No principal schema is given, so Rays16 is looked up in the same database as
            // LogEntryProperty16.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty16_Rays16_LogRayId",
                table: "LogEntryProperty16",
                column: "LogRayId",
                principalTable: "Rays16",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty17_Rays17_LogRayId",
                table: "LogEntryProperty17",
                column: "LogRayId",
                principalTable: "Rays17",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The table argument names the dependent side. The constraint is stored on
            // LogEntryProperty18, and Rays18 is only referenced.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty18_Rays18_LogRayId",
                table: "LogEntryProperty18",
                column: "LogRayId",
                principalTable: "Rays18",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty19_Rays19_LogRayId",
                table: "LogEntryProperty19",
                column: "LogRayId",
                principalTable: "Rays19",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Index 2 follows 19 here as in the drop phase, so the adds list the pairs in the same
            // order as the drops.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty2_Rays2_LogRayId",
                table: "LogEntryProperty2",
                column: "LogRayId",
                principalTable: "Rays2",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // A delete in Rays20 reaches only LogEntryProperty20. No constraint in this migration
            // links tables with different numbers, so cascades never cross from one index to
            // another.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty20_Rays20_LogRayId",
                table: "LogEntryProperty20",
                column: "LogRayId",
                principalTable: "Rays20",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty21_Rays21_LogRayId",
                table: "LogEntryProperty21",
                column: "LogRayId",
                principalTable: "Rays21",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty22_Rays22_LogRayId",
                table: "LogEntryProperty22",
                column: "LogRayId",
                principalTable: "Rays22",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Deleting several Rays23 rows in one statement removes all of their
            // LogEntryProperty23 rows as well. If any of those child deletes fails, the whole
            // delete fails.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty23_Rays23_LogRayId",
                table: "LogEntryProperty23",
                column: "LogRayId",
                principalTable: "Rays23",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Adding the constraint checks each LogEntryProperty24 row against Rays24, so the time
            // this step takes grows with the row count of that table.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty24_Rays24_LogRayId",
                table: "LogEntryProperty24",
                column: "LogRayId",
                principalTable: "Rays24",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty25_Rays25_LogRayId",
                table: "LogEntryProperty25",
                column: "LogRayId",
                principalTable: "Rays25",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty26_Rays26_LogRayId",
                table: "LogEntryProperty26",
                column: "LogRayId",
                principalTable: "Rays26",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // In MySQL, rows removed by a cascade do not fire triggers defined on
            // LogEntryProperty27. Only the delete on Rays27 fires its own triggers.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty27_Rays27_LogRayId",
                table: "LogEntryProperty27",
                column: "LogRayId",
                principalTable: "Rays27",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty28_Rays28_LogRayId",
                table: "LogEntryProperty28",
                column: "LogRayId",
                principalTable: "Rays28",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty29_Rays29_LogRayId",
                table: "LogEntryProperty29",
                column: "LogRayId",
                principalTable: "Rays29",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The key covers the single column LogRayId, matched to the single principal column
            // Id. There are no composite keys here.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty3_Rays3_LogRayId",
                table: "LogEntryProperty3",
                column: "LogRayId",
                principalTable: "Rays3",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty30_Rays30_LogRayId",
                table: "LogEntryProperty30",
                column: "LogRayId",
                principalTable: "Rays30",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty31_Rays31_LogRayId",
                table: "LogEntryProperty31",
                column: "LogRayId",
                principalTable: "Rays31",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // After this add, inserting a LogEntryProperty32 row whose LogRayId has no matching
            // Rays32 Id is rejected.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty32_Rays32_LogRayId",
                table: "LogEntryProperty32",
                column: "LogRayId",
                principalTable: "Rays32",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty33_Rays33_LogRayId",
                table: "LogEntryProperty33",
                column: "LogRayId",
                principalTable: "Rays33",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty34_Rays34_LogRayId",
                table: "LogEntryProperty34",
                column: "LogRayId",
                principalTable: "Rays34",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty35_Rays35_LogRayId",
                table: "LogEntryProperty35",
                column: "LogRayId",
                principalTable: "Rays35",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Once this constraint exists, TRUNCATE on Rays36 is refused by MySQL, because another
            // table's foreign key references it. Plain DELETE still cascades.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty36_Rays36_LogRayId",
                table: "LogEntryProperty36",
                column: "LogRayId",
                principalTable: "Rays36",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty37_Rays37_LogRayId",
                table: "LogEntryProperty37",
                column: "LogRayId",
                principalTable: "Rays37",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty38_Rays38_LogRayId",
                table: "LogEntryProperty38",
                column: "LogRayId",
                principalTable: "Rays38",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty39_Rays39_LogRayId",
                table: "LogEntryProperty39",
                column: "LogRayId",
                principalTable: "Rays39",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // If an add fails here, for instance on an orphaned LogRayId in LogEntryProperty4,
            // every earlier statement is already committed. All the drops and the adds for earlier
            // indices stay applied, and the later constraints stay absent.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty4_Rays4_LogRayId",
                table: "LogEntryProperty4",
                column: "LogRayId",
                principalTable: "Rays4",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty40_Rays40_LogRayId",
                table: "LogEntryProperty40",
                column: "LogRayId",
                principalTable: "Rays40",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty41_Rays41_LogRayId",
                table: "LogEntryProperty41",
                column: "LogRayId",
                principalTable: "Rays41",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The adds are independent of each other, so the order among the pairs in this phase
            // does not change the final schema.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty42_Rays42_LogRayId",
                table: "LogEntryProperty42",
                column: "LogRayId",
                principalTable: "Rays42",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty43_Rays43_LogRayId",
                table: "LogEntryProperty43",
                column: "LogRayId",
                principalTable: "Rays43",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty44_Rays44_LogRayId",
                table: "LogEntryProperty44",
                column: "LogRayId",
                principalTable: "Rays44",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty45_Rays45_LogRayId",
                table: "LogEntryProperty45",
                column: "LogRayId",
                principalTable: "Rays45",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Each add names its principal table by the same index as its dependent table. Here
            // that is Rays46 for LogEntryProperty46, matching the pairing in the constraint name.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty46_Rays46_LogRayId",
                table: "LogEntryProperty46",
                column: "LogRayId",
                principalTable: "Rays46",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty47_Rays47_LogRayId",
                table: "LogEntryProperty47",
                column: "LogRayId",
                principalTable: "Rays47",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty48_Rays48_LogRayId",
                table: "LogEntryProperty48",
                column: "LogRayId",
                principalTable: "Rays48",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Index 49 is the highest pair. After it, only the single-digit pairs 5 to 9 remain,
            // because they sort last.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty49_Rays49_LogRayId",
                table: "LogEntryProperty49",
                column: "LogRayId",
                principalTable: "Rays49",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty5_Rays5_LogRayId",
                table: "LogEntryProperty5",
                column: "LogRayId",
                principalTable: "Rays5",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty6_Rays6_LogRayId",
                table: "LogEntryProperty6",
                column: "LogRayId",
                principalTable: "Rays6",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty7_Rays7_LogRayId",
                table: "LogEntryProperty7",
                column: "LogRayId",
                principalTable: "Rays7",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty8_Rays8_LogRayId",
                table: "LogEntryProperty8",
                column: "LogRayId",
                principalTable: "Rays8",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // This is the last add. Once it succeeds, every pair from index 0 to 49 is linked
            // again with cascading delete under its original constraint name.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty9_Rays9_LogRayId",
                table: "LogEntryProperty9",
                column: "LogRayId",
                principalTable: "Rays9",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
