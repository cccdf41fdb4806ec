#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MSSQL
{
    [DbContext(typeof(dbLoggingSchemaContext_MSSQL))]
    [Migration("20250407082943_v1")]
    public partial class v1 : Migration
    {
        /// <summary>
        /// Queues one DropForeignKey and one AddForeignKey for each suffix from 0 to 49, a hundred
        /// operations in all. They run in the order queued. The net effect is that every pair ends
        /// with a cascading constraint, whatever referential action the database held before. Any
        /// reordering must keep each drop ahead of the add that reuses its name, because SQL Server
        /// will not create a constraint whose name already exists in the schema. Adding a new
        /// suffix means one drop and one add with matching names.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Constraint names follow Entity Framework Core's default pattern, FK_ then dependent
            // table, principal table and column. A drop is matched by name alone. If the database
            // has no constraint called FK_LogEntryProperty0_Rays0_LogRayId on LogEntryProperty0,
            // SQL Server raises an error and the migration stops here. All fifty constraints must
            // therefore already exist under exactly these names.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0");

            // Suffix 1 pairs LogEntryProperty1 only with Rays1, a pattern every statement in this
            // method keeps: the dependent and principal suffixes are always equal.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1");

            // Statements are sorted by ordinal string order, not by number. "LogEntryProperty10"
            // comes before "LogEntryProperty2" because at the first differing character '1' sorts
            // before '2'. Suffixes 10 through 19 therefore sit between 1 and 2. The order has no
            // effect on the result, since no two drops share a name.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty10_Rays10_LogRayId",
                table: "LogEntryProperty10");

            // Suffix 11 is dropped by its full name, so a constraint on LogEntryProperty11 that
            // uses any other name is left in place.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty11_Rays11_LogRayId",
                table: "LogEntryProperty11");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty12_Rays12_LogRayId",
                table: "LogEntryProperty12");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty13_Rays13_LogRayId",
                table: "LogEntryProperty13");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty14_Rays14_LogRayId",
                table: "LogEntryProperty14");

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

            // Suffix 19 closes the run of suffixes that begin with 1. The next drop is suffix 2.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty19_Rays19_LogRayId",
                table: "LogEntryProperty19");

            // Suffix 2 comes after 19 in the ordinal sort. When checking that every suffix is
            // covered, count by numeric value, not by position.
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

            // Suffix 29 ends the twenties. By this point suffixes 0, 1, 10–19, 2 and 20–29 have
            // been dropped, 22 constraints in all.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty29_Rays29_LogRayId",
                table: "LogEntryProperty29");

            // Suffix 3 starts the third group of the form N then N0–N9. The same pattern repeats
            // for 4.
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

            // Suffix 4 follows 39. After 49 only the single-digit suffixes 5 to 9 remain, because
            // there is no suffix 50 or higher.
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

            // Suffix 5 comes after 49. Each of 5, 6, 7, 8 and 9 now appears once, with no
            // two-digit companions, which makes fifty drops: 1+1+10+1+10+1+10+1+10+5.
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

            // Last drop. At this point in the sequence none of the fifty LogEntryProperty tables
            // has a constraint on LogRayId. Only the adds below restore checking against the Rays
            // tables.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty9_Rays9_LogRayId",
                table: "LogEntryProperty9");

            // First add. It runs only after every drop above, so the name
            // FK_LogEntryProperty0_Rays0_LogRayId is free again. SQL Server checks existing rows
            // when it creates the constraint. Any LogEntryProperty0 row whose LogRayId matches no
            // Rays0.Id makes this add fail; a null LogRayId, if the column allows one, is not
            // checked. With cascade, deleting the Rays0 row with Id 5 also deletes every
            // LogEntryProperty0 row whose LogRayId is 5.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0",
                column: "LogRayId",
                principalTable: "Rays0",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Cascade here reaches only LogEntryProperty1. Deleting a Rays1 row removes the
            // matching LogEntryProperty1 rows and leaves LogEntryProperty0 and the other suffixed
            // tables alone, because each constraint links just one pair.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1",
                column: "LogRayId",
                principalTable: "Rays1",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // LogEntryProperty10 references Rays10, not Rays1. The full suffix, not its first
            // digit, picks the principal table. Deleting Rays10 row 3 removes LogEntryProperty10
            // rows with LogRayId 3 and nothing in LogEntryProperty1.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty10_Rays10_LogRayId",
                table: "LogEntryProperty10",
                column: "LogRayId",
                principalTable: "Rays10",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Same shape as the adds above: column LogRayId, principal column Id, cascade. Only
            // the suffix in the name, table and principal table changes. All three must be changed
            // together when editing.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty11_Rays11_LogRayId",
                table: "LogEntryProperty11",
                column: "LogRayId",
                principalTable: "Rays11",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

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

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty18_Rays18_LogRayId",
                table: "LogEntryProperty18",
                column: "LogRayId",
                principalTable: "Rays18",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Suffix 19 closes the run of tens beginning with 1, in the same ordinal order used
            // for the drops, so each add sits at the same position as its drop.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty19_Rays19_LogRayId",
                table: "LogEntryProperty19",
                column: "LogRayId",
                principalTable: "Rays19",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Suffix 2 is added here, matching the drop queued for it. If an earlier add fails on
            // orphan rows, this one never runs, because the operations are carried out in
            // sequence.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty2_Rays2_LogRayId",
                table: "LogEntryProperty2",
                column: "LogRayId",
                principalTable: "Rays2",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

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

            // SQL Server refuses a cascading foreign key that would form a cycle or a second
            // cascade path to the same table. Any other cascading key placed on LogEntryProperty22
            // or Rays22 has to respect that rule, or this add fails.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty22_Rays22_LogRayId",
                table: "LogEntryProperty22",
                column: "LogRayId",
                principalTable: "Rays22",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty23_Rays23_LogRayId",
                table: "LogEntryProperty23",
                column: "LogRayId",
                principalTable: "Rays23",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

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

            // Suffix 3 starts the thirties group of adds. As with the drops, thirties 30–39 follow
            // immediately.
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

            // Deleting from Rays35 cascades into LogEntryProperty35 only. A delete that targets
            // many Rays35 rows removes every dependent property row for those Ids in the same
            // statement.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty35_Rays35_LogRayId",
                table: "LogEntryProperty35",
                column: "LogRayId",
                principalTable: "Rays35",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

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

            // Suffix 4 follows 39, matching the drop order, so the adds cover the same fifty
            // suffixes the drops did.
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

            // Suffix 49 is the highest suffix in the method. No table pair above 49 is dropped or
            // added.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty49_Rays49_LogRayId",
                table: "LogEntryProperty49",
                column: "LogRayId",
                principalTable: "Rays49",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Suffix 5 begins the single-digit tail, as with the drops. Five adds remain, for
            // suffixes 5 to 9.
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

            // LogEntryProperty7 rows now depend on Rays7.Id. Inserting a row whose LogRayId has no
            // match in Rays7 is rejected once this constraint exists.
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

            // Last add. When it succeeds, all fifty LogEntryProperty tables again reference their
            // same-suffix Rays table through LogRayId with cascade delete, under the names dropped
            // at the start of the method.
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
