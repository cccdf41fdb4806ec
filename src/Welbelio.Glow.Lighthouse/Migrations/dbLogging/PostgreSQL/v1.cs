/*
 * Rebuilds, for the PostgreSQL logging schema, the foreign keys that tie each of fifty numbered
 * LogEntryProperty tables (suffixes 0 through 49) to the Rays table with the same suffix. Up runs
 * in two passes. It first drops all fifty constraints by name, and only after every drop does it
 * add each one back on the same LogRayId column, pointing at the Id of the matching Rays table and
 * set to cascade deletes. The tables are independent shards with no state shared between them. The
 * one order that matters is that each constraint's drop runs before its re-add, because a
 * constraint name can exist only once per table. The attributes bind the migration to the
 * PostgreSQL logging context and give it the id EF Core uses to order and record it.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(Welbelio.Glow.Lighthouse.LoggingDatabase.dbLoggingSchemaContext_PostgreSQL))]
    [Migration("20250407082953_v1")]
    public partial class v1 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The fifty drops run first, in the ordinal string order of their names (0, 1, 10, 11
            // … 19, 2, 20 …), not in numeric order. No drop depends on another, so this order has
            // no effect on the result. Each drop names a constraint that must already exist on its
            // table, because the call gives no instruction to skip a missing one.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0");

            // Shard 1 follows shard 0 here, while shard 2 is not reached until after 19. Any shard
            // added later needs its drop placed in this string order and an add of the identical
            // name further down. Otherwise the add would collide with the constraint still in
            // place.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1");

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty10_Rays10_LogRayId",
                table: "LogEntryProperty10");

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

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty19_Rays19_LogRayId",
                table: "LogEntryProperty19");

            // The name follows EF Core's default pattern: FK, the dependent table, the principal
            // table and the column, joined by underscores. For shard 2 that gives FK +
            // LogEntryProperty2 + Rays2 + LogRayId. The matching add below rebuilds exactly this
            // string, so the two must stay in step.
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

            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty29_Rays29_LogRayId",
                table: "LogEntryProperty29");

            // Dropping a foreign key removes only the constraint. The LogRayId column in
            // LogEntryProperty3, its stored values and any index on it stay as they are, which
            // lets the re-added constraint below check the same data again.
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

            // Each drop touches only its own table. The link from LogEntryProperty4 to Rays4 is
            // independent of those for LogEntryProperty40 through 49, which merely sort next to it
            // here.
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

            // Shards 5 through 9 come last in string order because "5" sorts after "49". Shard 9
            // therefore closes both the drop pass and the add pass.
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

            // This is the last drop. Once it runs, none of the fifty tables holds a constraint
            // under any of these names, and the add pass can begin without name clashes.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty9_Rays9_LogRayId",
                table: "LogEntryProperty9");

            // Each re-add attaches LogEntryProperty0.LogRayId to Rays0.Id. When the constraint is
            // created, PostgreSQL checks every existing row. Any LogRayId value without a matching
            // Rays0.Id makes this add fail, and so would an Id column on Rays0 without a primary
            // key or unique constraint. A null LogRayId, where the column allows it, is not
            // checked.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0",
                column: "LogRayId",
                principalTable: "Rays0",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // With Cascade, deleting a row from Rays1 also deletes every LogEntryProperty1 row
            // whose LogRayId equals that row's Id, in the same statement. With a numeric key,
            // removing the Rays1 row with Id 42 removes all LogEntryProperty1 rows holding
            // LogRayId 42.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1",
                column: "LogRayId",
                principalTable: "Rays1",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Cascades stay inside one shard. This constraint points LogEntryProperty10 only at
            // Rays10, so deleting the Rays10 row with Id 42 leaves LogEntryProperty1 and
            // LogEntryProperty0 rows with LogRayId 42 untouched, because those reference Rays1 and
            // Rays0.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty10_Rays10_LogRayId",
                table: "LogEntryProperty10",
                column: "LogRayId",
                principalTable: "Rays10",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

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

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty19_Rays19_LogRayId",
                table: "LogEntryProperty19",
                column: "LogRayId",
                principalTable: "Rays19",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Shard 2's add comes after shard 19's, matching the drop pass. Each add depends only
            // on its own drop having already run, not on where it sits in this list.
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

            // Only deletion cascades here. onUpdate keeps its default of no action, so PostgreSQL
            // rejects a change to a Rays3.Id while LogEntryProperty3 rows still point at the old
            // value.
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

            // Because Up keeps the column and its data, existing LogEntryProperty34 rows whose
            // Rays34 parent is already gone are not removed. They make this add fail instead,
            // since the cascade acts only on deletes made after the constraint exists.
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

            // To cascade a delete from Rays4, PostgreSQL has to find the LogEntryProperty4 rows by
            // LogRayId. Creating the constraint does not by itself create an index on that column.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty4_Rays4_LogRayId",
                table: "LogEntryProperty4",
                column: "LogRayId",
                principalTable: "Rays4",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The table, column owner and principal all share the suffix 40. Pointing
            // LogEntryProperty40 at any other Rays table would let its rows reference rays from a
            // different shard.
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

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty49_Rays49_LogRayId",
                table: "LogEntryProperty49",
                column: "LogRayId",
                principalTable: "Rays49",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // The constraint also governs inserts. A LogEntryProperty5 row can only be written
            // once the Rays5 row it names exists, so writers must save the Rays5 row before its
            // property rows.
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

            // This is the final add. After it, each of the fifty LogEntryPropertyN tables again
            // carries its constraint under the FK name, now cascading on delete. Up changes
            // nothing else in the schema.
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
