/*
 * Reverses a schema change on fifty parallel log tables. For each index n from 0 to 49, it
 * replaces the foreign key that ties LogEntryProperty{n}.LogRayId to Rays{n}.Id. Down works in two
 * phases: it first drops all fifty constraints by name, then adds each one back under the same
 * name with ReferentialAction.NoAction as its delete rule. Each table pair is handled on its own,
 * so LogEntryProperty{n} only ever references the Rays table with the same n. The migration runner
 * calls Down when the database is moved back past this migration, and the operations are queued on
 * the MigrationBuilder it passes in.
 */
using System.Text.Json;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.Sqlite
{
    public partial class v1 : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each drop in this phase pairs with an AddForeignKey of the identical name in phase
            // two. Together they replace the constraint. A foreign key's delete rule is fixed when
            // the key is created, so changing the rule means removing the key and creating it
            // again.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0");

            // Names follow FK_{dependent table}_{principal table}_{column}. For index 1 that gives
            // FK_LogEntryProperty1_Rays1_LogRayId. The table argument is the dependent table that
            // owns the constraint, LogEntryProperty1, not the referenced Rays1.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1");

            // The sequence jumps from 1 to 10 because the tables are listed in ordinal string
            // order of their names. After LogEntryProperty1 come 10 through 19, and only then 2.
            // The order among different tables has no effect, since none of these constraints
            // depends on another.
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

            // Index 2 first appears here, after the whole 10 to 19 block. A new index would need
            // its own drop in this phase and a matching add in phase two. An index present in only
            // one phase would end Down either without its constraint or with an add for a name
            // that was never dropped.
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

            // SQLite has no statement that adds or drops a constraint on an existing table. The EF
            // Core SQLite provider therefore carries out operations like this one by rebuilding
            // the affected table and copying its rows. On large log tables, that copying is the
            // main cost of running Down.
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

            // Dropping the constraint leaves the rows alone: LogEntryProperty4 keeps every
            // LogRayId value. Between this drop and the matching add in phase two, nothing ties
            // those values to Rays4.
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

            // After 49 the list returns to 5. The name LogEntryProperty5 sorts after
            // LogEntryProperty49 because the character 5 compares greater than 4. The remaining
            // drops, 5 through 9, are the single-digit indices that sort after every two-digit
            // name.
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

            // This is the last of the fifty drops, for index 9. From here on, every name listed in
            // this phase has been removed, and none is recreated until the AddForeignKey calls
            // that follow.
            migrationBuilder.DropForeignKey(
                name: "FK_LogEntryProperty9_Rays9_LogRayId",
                table: "LogEntryProperty9");

            // Phase two recreates each key on column LogRayId against Rays{n}.Id with NoAction, so
            // the database neither cascades nor sets null when a principal row is deleted. Where
            // foreign keys are enforced, the delete is refused instead. For example, if Rays0 row
            // Id 7 still has three LogEntryProperty0 rows with LogRayId 7, deleting that Rays0 row
            // fails until those three rows are deleted or pointed elsewhere.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty0_Rays0_LogRayId",
                table: "LogEntryProperty0",
                column: "LogRayId",
                principalTable: "Rays0",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            // SQLite requires the parent key, here Rays1.Id, to be the primary key of Rays1 or
            // covered by a unique index. Otherwise, writes to LogEntryProperty1 raise a foreign
            // key mismatch error instead of a normal constraint check.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty1_Rays1_LogRayId",
                table: "LogEntryProperty1",
                column: "LogRayId",
                principalTable: "Rays1",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            // A LogEntryProperty10 row whose LogRayId is null, where the column allows null,
            // references nothing. The key does not check that row, and deleting any Rays10 row
            // never blocks on it.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty10_Rays10_LogRayId",
                table: "LogEntryProperty10",
                column: "LogRayId",
                principalTable: "Rays10",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty11_Rays11_LogRayId",
                table: "LogEntryProperty11",
                column: "LogRayId",
                principalTable: "Rays11",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty12_Rays12_LogRayId",
                table: "LogEntryProperty12",
                column: "LogRayId",
                principalTable: "Rays12",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty13_Rays13_LogRayId",
                table: "LogEntryProperty13",
                column: "LogRayId",
                principalTable: "Rays13",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty14_Rays14_LogRayId",
                table: "LogEntryProperty14",
                column: "LogRayId",
                principalTable: "Rays14",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty15_Rays15_LogRayId",
                table: "LogEntryProperty15",
                column: "LogRayId",
                principalTable: "Rays15",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty16_Rays16_LogRayId",
                table: "LogEntryProperty16",
                column: "LogRayId",
                principalTable: "Rays16",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty17_Rays17_LogRayId",
                table: "LogEntryProperty17",
                column: "LogRayId",
                principalTable: "Rays17",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty18_Rays18_LogRayId",
                table: "LogEntryProperty18",
                column: "LogRayId",
                principalTable: "Rays18",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty19_Rays19_LogRayId",
                table: "LogEntryProperty19",
                column: "LogRayId",
                principalTable: "Rays19",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            // Because the rule is NoAction rather than cascade, clearing the data for one index
            // takes a set order. Rows in LogEntryProperty2 must be deleted before the Rays2 rows
            // they point to. Deleting Rays2 first would be refused while any matching property row
            // remains.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty2_Rays2_LogRayId",
                table: "LogEntryProperty2",
                column: "LogRayId",
                principalTable: "Rays2",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty20_Rays20_LogRayId",
                table: "LogEntryProperty20",
                column: "LogRayId",
                principalTable: "Rays20",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty21_Rays21_LogRayId",
                table: "LogEntryProperty21",
                column: "LogRayId",
                principalTable: "Rays21",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty22_Rays22_LogRayId",
                table: "LogEntryProperty22",
                column: "LogRayId",
                principalTable: "Rays22",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty23_Rays23_LogRayId",
                table: "LogEntryProperty23",
                column: "LogRayId",
                principalTable: "Rays23",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty24_Rays24_LogRayId",
                table: "LogEntryProperty24",
                column: "LogRayId",
                principalTable: "Rays24",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty25_Rays25_LogRayId",
                table: "LogEntryProperty25",
                column: "LogRayId",
                principalTable: "Rays25",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty26_Rays26_LogRayId",
                table: "LogEntryProperty26",
                column: "LogRayId",
                principalTable: "Rays26",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty27_Rays27_LogRayId",
                table: "LogEntryProperty27",
                column: "LogRayId",
                principalTable: "Rays27",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty28_Rays28_LogRayId",
                table: "LogEntryProperty28",
                column: "LogRayId",
                principalTable: "Rays28",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty29_Rays29_LogRayId",
                table: "LogEntryProperty29",
                column: "LogRayId",
                principalTable: "Rays29",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            // The column, principalTable and principalColumn arguments must stay aligned with the
            // index in the name: LogEntryProperty3.LogRayId points to Rays3.Id. Pointing it at
            // another index would tie property rows to rays from a different table while the
            // constraint name still says Rays3.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty3_Rays3_LogRayId",
                table: "LogEntryProperty3",
                column: "LogRayId",
                principalTable: "Rays3",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty30_Rays30_LogRayId",
                table: "LogEntryProperty30",
                column: "LogRayId",
                principalTable: "Rays30",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty31_Rays31_LogRayId",
                table: "LogEntryProperty31",
                column: "LogRayId",
                principalTable: "Rays31",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty32_Rays32_LogRayId",
                table: "LogEntryProperty32",
                column: "LogRayId",
                principalTable: "Rays32",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty33_Rays33_LogRayId",
                table: "LogEntryProperty33",
                column: "LogRayId",
                principalTable: "Rays33",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty34_Rays34_LogRayId",
                table: "LogEntryProperty34",
                column: "LogRayId",
                principalTable: "Rays34",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty35_Rays35_LogRayId",
                table: "LogEntryProperty35",
                column: "LogRayId",
                principalTable: "Rays35",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty36_Rays36_LogRayId",
                table: "LogEntryProperty36",
                column: "LogRayId",
                principalTable: "Rays36",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty37_Rays37_LogRayId",
                table: "LogEntryProperty37",
                column: "LogRayId",
                principalTable: "Rays37",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty38_Rays38_LogRayId",
                table: "LogEntryProperty38",
                column: "LogRayId",
                principalTable: "Rays38",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty39_Rays39_LogRayId",
                table: "LogEntryProperty39",
                column: "LogRayId",
                principalTable: "Rays39",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            // With the key back in place, an insert into LogEntryProperty4 whose LogRayId is, say,
            // 12 is rejected where enforcement is on unless Rays4 already holds a row with Id 12.
            // Ray rows must therefore be written before their property rows.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty4_Rays4_LogRayId",
                table: "LogEntryProperty4",
                column: "LogRayId",
                principalTable: "Rays4",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty40_Rays40_LogRayId",
                table: "LogEntryProperty40",
                column: "LogRayId",
                principalTable: "Rays40",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty41_Rays41_LogRayId",
                table: "LogEntryProperty41",
                column: "LogRayId",
                principalTable: "Rays41",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty42_Rays42_LogRayId",
                table: "LogEntryProperty42",
                column: "LogRayId",
                principalTable: "Rays42",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty43_Rays43_LogRayId",
                table: "LogEntryProperty43",
                column: "LogRayId",
                principalTable: "Rays43",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty44_Rays44_LogRayId",
                table: "LogEntryProperty44",
                column: "LogRayId",
                principalTable: "Rays44",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty45_Rays45_LogRayId",
                table: "LogEntryProperty45",
                column: "LogRayId",
                principalTable: "Rays45",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty46_Rays46_LogRayId",
                table: "LogEntryProperty46",
                column: "LogRayId",
                principalTable: "Rays46",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty47_Rays47_LogRayId",
                table: "LogEntryProperty47",
                column: "LogRayId",
                principalTable: "Rays47",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty48_Rays48_LogRayId",
                table: "LogEntryProperty48",
                column: "LogRayId",
                principalTable: "Rays48",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty49_Rays49_LogRayId",
                table: "LogEntryProperty49",
                column: "LogRayId",
                principalTable: "Rays49",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            // No onUpdate argument is given, so the update rule takes AddForeignKey's default of
            // NoAction. Changing the Id of a Rays5 row that a LogEntryProperty5 row still
            // references is refused, just as deleting it is.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty5_Rays5_LogRayId",
                table: "LogEntryProperty5",
                column: "LogRayId",
                principalTable: "Rays5",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty6_Rays6_LogRayId",
                table: "LogEntryProperty6",
                column: "LogRayId",
                principalTable: "Rays6",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty7_Rays7_LogRayId",
                table: "LogEntryProperty7",
                column: "LogRayId",
                principalTable: "Rays7",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty8_Rays8_LogRayId",
                table: "LogEntryProperty8",
                column: "LogRayId",
                principalTable: "Rays8",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);

            // This add closes phase two with index 9, the last name in ordinal order. After it,
            // each of the fifty LogEntryProperty tables again has its
            // FK_LogEntryProperty{n}_Rays{n}_LogRayId constraint, and all fifty share the same
            // NoAction delete rule.
            migrationBuilder.AddForeignKey(
                name: "FK_LogEntryProperty9_Rays9_LogRayId",
                table: "LogEntryProperty9",
                column: "LogRayId",
                principalTable: "Rays9",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
