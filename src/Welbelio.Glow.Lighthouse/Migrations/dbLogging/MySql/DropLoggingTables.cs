/*
 * Reverts a schema step for a MySQL logging database by dropping 165 tables in one fixed sequence:
 * a job-run table, fifty numbered log-entry-property tables, fifty numbered log-entry tables, two
 * property key and value string tables, fifty numbered Rays tables with a metadata table among
 * them, and eleven string lookup tables. Each DropTable call only records an operation; Entity
 * Framework Core turns the list into DROP TABLE statements and runs them in the listed order when
 * this migration is rolled back. The numbered families appear in ordinal string order, not numeric
 * order. Rows in every dropped table are lost, and nothing here recreates them. The directive on
 * this line turns off nullable reference annotations for the file.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MySql
{
    /// <inheritdoc />
    public partial class DropLoggingTables : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Runs when this migration is reverted, for example by updating the database to an
            // earlier migration. No schema argument is passed, so each statement names the table
            // unqualified and MySQL resolves it in the connection's current database. The
            // generated DROP TABLE has no IF EXISTS, so a table that is already missing makes the
            // revert fail at that statement. MySQL commits each DDL statement on its own, so
            // tables dropped before the failure stay dropped.
            migrationBuilder.DropTable(
                name: "JobRunLogs");

            // Property tables come before the log-entry tables. MySQL refuses to drop a table that
            // another table's foreign key still points at. If a property table refers to an entry
            // table, this order is what lets the drop succeed, so keep referencing tables above
            // the tables they reference when reordering or adding lines.
            migrationBuilder.DropTable(
                name: "LogEntryProperty0");

            migrationBuilder.DropTable(
                name: "LogEntryProperty1");

            // Names run in ordinal order. After LogEntryProperty1 come LogEntryProperty10 through
            // LogEntryProperty19, and LogEntryProperty2 appears only further down. To check that
            // all fifty suffixes from 0 to 49 are present, count the entries rather than reading
            // them as a numeric run.
            migrationBuilder.DropTable(
                name: "LogEntryProperty10");

            migrationBuilder.DropTable(
                name: "LogEntryProperty11");

            migrationBuilder.DropTable(
                name: "LogEntryProperty12");

            migrationBuilder.DropTable(
                name: "LogEntryProperty13");

            migrationBuilder.DropTable(
                name: "LogEntryProperty14");

            migrationBuilder.DropTable(
                name: "LogEntryProperty15");

            migrationBuilder.DropTable(
                name: "LogEntryProperty16");

            migrationBuilder.DropTable(
                name: "LogEntryProperty17");

            migrationBuilder.DropTable(
                name: "LogEntryProperty18");

            migrationBuilder.DropTable(
                name: "LogEntryProperty19");

            // Suffix 2 lands here, after 19, because of the same string ordering; 3 follows 29 and
            // 4 follows 39 the same way.
            migrationBuilder.DropTable(
                name: "LogEntryProperty2");

            migrationBuilder.DropTable(
                name: "LogEntryProperty20");

            migrationBuilder.DropTable(
                name: "LogEntryProperty21");

            migrationBuilder.DropTable(
                name: "LogEntryProperty22");

            migrationBuilder.DropTable(
                name: "LogEntryProperty23");

            migrationBuilder.DropTable(
                name: "LogEntryProperty24");

            migrationBuilder.DropTable(
                name: "LogEntryProperty25");

            migrationBuilder.DropTable(
                name: "LogEntryProperty26");

            migrationBuilder.DropTable(
                name: "LogEntryProperty27");

            migrationBuilder.DropTable(
                name: "LogEntryProperty28");

            migrationBuilder.DropTable(
                name: "LogEntryProperty29");

            migrationBuilder.DropTable(
                name: "LogEntryProperty3");

            migrationBuilder.DropTable(
                name: "LogEntryProperty30");

            migrationBuilder.DropTable(
                name: "LogEntryProperty31");

            migrationBuilder.DropTable(
                name: "LogEntryProperty32");

            migrationBuilder.DropTable(
                name: "LogEntryProperty33");

            migrationBuilder.DropTable(
                name: "LogEntryProperty34");

            migrationBuilder.DropTable(
                name: "LogEntryProperty35");

            migrationBuilder.DropTable(
                name: "LogEntryProperty36");

            migrationBuilder.DropTable(
                name: "LogEntryProperty37");

            migrationBuilder.DropTable(
                name: "LogEntryProperty38");

            migrationBuilder.DropTable(
                name: "LogEntryProperty39");

            migrationBuilder.DropTable(
                name: "LogEntryProperty4");

            migrationBuilder.DropTable(
                name: "LogEntryProperty40");

            migrationBuilder.DropTable(
                name: "LogEntryProperty41");

            migrationBuilder.DropTable(
                name: "LogEntryProperty42");

            migrationBuilder.DropTable(
                name: "LogEntryProperty43");

            migrationBuilder.DropTable(
                name: "LogEntryProperty44");

            migrationBuilder.DropTable(
                name: "LogEntryProperty45");

            migrationBuilder.DropTable(
                name: "LogEntryProperty46");

            migrationBuilder.DropTable(
                name: "LogEntryProperty47");

            migrationBuilder.DropTable(
                name: "LogEntryProperty48");

            migrationBuilder.DropTable(
                name: "LogEntryProperty49");

            migrationBuilder.DropTable(
                name: "LogEntryProperty5");

            migrationBuilder.DropTable(
                name: "LogEntryProperty6");

            migrationBuilder.DropTable(
                name: "LogEntryProperty7");

            migrationBuilder.DropTable(
                name: "LogEntryProperty8");

            // Suffix 9 closes the property run because, compared as a string, "9" sorts after
            // every suffix from 0 to 49.
            migrationBuilder.DropTable(
                name: "LogEntryProperty9");

            // Fifty log-entry tables follow, with the same 0 to 49 suffixes and the same string
            // ordering. They are dropped after all the property tables and before the Rays and
            // string tables. As a result, a foreign key from a property table to an entry table,
            // or from an entry table to a Rays or string table, is already gone when its target is
            // dropped.
            migrationBuilder.DropTable(
                name: "LogEntries0");

            migrationBuilder.DropTable(
                name: "LogEntries1");

            migrationBuilder.DropTable(
                name: "LogEntries10");

            migrationBuilder.DropTable(
                name: "LogEntries11");

            migrationBuilder.DropTable(
                name: "LogEntries12");

            migrationBuilder.DropTable(
                name: "LogEntries13");

            migrationBuilder.DropTable(
                name: "LogEntries14");

            migrationBuilder.DropTable(
                name: "LogEntries15");

            migrationBuilder.DropTable(
                name: "LogEntries16");

            migrationBuilder.DropTable(
                name: "LogEntries17");

            migrationBuilder.DropTable(
                name: "LogEntries18");

            migrationBuilder.DropTable(
                name: "LogEntries19");

            migrationBuilder.DropTable(
                name: "LogEntries2");

            migrationBuilder.DropTable(
                name: "LogEntries20");

            migrationBuilder.DropTable(
                name: "LogEntries21");

            migrationBuilder.DropTable(
                name: "LogEntries22");

            migrationBuilder.DropTable(
                name: "LogEntries23");

            migrationBuilder.DropTable(
                name: "LogEntries24");

            migrationBuilder.DropTable(
                name: "LogEntries25");

            migrationBuilder.DropTable(
                name: "LogEntries26");

            migrationBuilder.DropTable(
                name: "LogEntries27");

            migrationBuilder.DropTable(
                name: "LogEntries28");

            migrationBuilder.DropTable(
                name: "LogEntries29");

            migrationBuilder.DropTable(
                name: "LogEntries3");

            migrationBuilder.DropTable(
                name: "LogEntries30");

            migrationBuilder.DropTable(
                name: "LogEntries31");

            migrationBuilder.DropTable(
                name: "LogEntries32");

            migrationBuilder.DropTable(
                name: "LogEntries33");

            migrationBuilder.DropTable(
                name: "LogEntries34");

            migrationBuilder.DropTable(
                name: "LogEntries35");

            migrationBuilder.DropTable(
                name: "LogEntries36");

            migrationBuilder.DropTable(
                name: "LogEntries37");

            migrationBuilder.DropTable(
                name: "LogEntries38");

            migrationBuilder.DropTable(
                name: "LogEntries39");

            migrationBuilder.DropTable(
                name: "LogEntries4");

            migrationBuilder.DropTable(
                name: "LogEntries40");

            migrationBuilder.DropTable(
                name: "LogEntries41");

            migrationBuilder.DropTable(
                name: "LogEntries42");

            migrationBuilder.DropTable(
                name: "LogEntries43");

            migrationBuilder.DropTable(
                name: "LogEntries44");

            migrationBuilder.DropTable(
                name: "LogEntries45");

            migrationBuilder.DropTable(
                name: "LogEntries46");

            migrationBuilder.DropTable(
                name: "LogEntries47");

            migrationBuilder.DropTable(
                name: "LogEntries48");

            migrationBuilder.DropTable(
                name: "LogEntries49");

            migrationBuilder.DropTable(
                name: "LogEntries5");

            migrationBuilder.DropTable(
                name: "LogEntries6");

            migrationBuilder.DropTable(
                name: "LogEntries7");

            migrationBuilder.DropTable(
                name: "LogEntries8");

            migrationBuilder.DropTable(
                name: "LogEntries9");

            // The property key and value string tables are dropped only after every property table
            // above. Anything in those tables that may reference them has therefore already been
            // removed.
            migrationBuilder.DropTable(
                name: "StringsPropertyKey");

            // Kept after StringsPropertyKey; if either of these two tables references the other,
            // the referencing one has to stay first.
            migrationBuilder.DropTable(
                name: "StringsPropertyValue");

            // Fifty Rays tables, suffixes 0 to 49 in string order, are dropped after all the entry
            // tables and before the string lookup tables.
            migrationBuilder.DropTable(
                name: "Rays0");

            migrationBuilder.DropTable(
                name: "Rays1");

            migrationBuilder.DropTable(
                name: "Rays10");

            migrationBuilder.DropTable(
                name: "Rays11");

            migrationBuilder.DropTable(
                name: "Rays12");

            migrationBuilder.DropTable(
                name: "Rays13");

            migrationBuilder.DropTable(
                name: "Rays14");

            migrationBuilder.DropTable(
                name: "Rays15");

            migrationBuilder.DropTable(
                name: "Rays16");

            migrationBuilder.DropTable(
                name: "Rays17");

            migrationBuilder.DropTable(
                name: "Rays18");

            migrationBuilder.DropTable(
                name: "Rays19");

            migrationBuilder.DropTable(
                name: "Rays2");

            migrationBuilder.DropTable(
                name: "Rays20");

            migrationBuilder.DropTable(
                name: "Rays21");

            migrationBuilder.DropTable(
                name: "Rays22");

            migrationBuilder.DropTable(
                name: "Rays23");

            migrationBuilder.DropTable(
                name: "Rays24");

            migrationBuilder.DropTable(
                name: "Rays25");

            migrationBuilder.DropTable(
                name: "Rays26");

            migrationBuilder.DropTable(
                name: "Rays27");

            migrationBuilder.DropTable(
                name: "Rays28");

            migrationBuilder.DropTable(
                name: "Rays29");

            migrationBuilder.DropTable(
                name: "Rays3");

            migrationBuilder.DropTable(
                name: "Rays30");

            migrationBuilder.DropTable(
                name: "Rays31");

            migrationBuilder.DropTable(
                name: "Rays32");

            migrationBuilder.DropTable(
                name: "Rays33");

            migrationBuilder.DropTable(
                name: "Rays34");

            migrationBuilder.DropTable(
                name: "Rays35");

            migrationBuilder.DropTable(
                name: "Rays36");

            migrationBuilder.DropTable(
                name: "Rays37");

            migrationBuilder.DropTable(
                name: "Rays38");

            migrationBuilder.DropTable(
                name: "Rays39");

            migrationBuilder.DropTable(
                name: "Rays4");

            migrationBuilder.DropTable(
                name: "Rays40");

            migrationBuilder.DropTable(
                name: "Rays41");

            migrationBuilder.DropTable(
                name: "Rays42");

            migrationBuilder.DropTable(
                name: "Rays43");

            migrationBuilder.DropTable(
                name: "Rays44");

            migrationBuilder.DropTable(
                name: "Rays45");

            migrationBuilder.DropTable(
                name: "Rays46");

            migrationBuilder.DropTable(
                name: "Rays47");

            migrationBuilder.DropTable(
                name: "Rays48");

            migrationBuilder.DropTable(
                name: "Rays49");

            migrationBuilder.DropTable(
                name: "Rays5");

            migrationBuilder.DropTable(
                name: "Rays6");

            migrationBuilder.DropTable(
                name: "Rays7");

            migrationBuilder.DropTable(
                name: "Rays8");

            // LogEntryMetadata sits between Rays8 and Rays9 rather than with the other log-entry
            // tables. When this statement runs, Rays9 and every string lookup table below still
            // exist. Move it only if no foreign key links it to Rays9 or to those string tables.
            migrationBuilder.DropTable(
                name: "LogEntryMetadata");

            // Rays9 completes the fifty Rays tables. It is the only Rays table dropped after
            // LogEntryMetadata.
            migrationBuilder.DropTable(
                name: "Rays9");

            // The eleven remaining string tables close the sequence. Every table above that might
            // reference them is gone by the time they are dropped.
            migrationBuilder.DropTable(
                name: "StringsCategory");

            migrationBuilder.DropTable(
                name: "StringsException");

            migrationBuilder.DropTable(
                name: "StringsMessage");

            migrationBuilder.DropTable(
                name: "StringsStateType");

            // StringsStateType is dropped before StringsState. If one of them references the other
            // by foreign key, the referencing table must stay first.
            migrationBuilder.DropTable(
                name: "StringsState");

            migrationBuilder.DropTable(
                name: "StringsAppData");

            migrationBuilder.DropTable(
                name: "StringsEntryProtocol");

            migrationBuilder.DropTable(
                name: "StringsEntryResource");

            migrationBuilder.DropTable(
                name: "StringsExitResult");

            migrationBuilder.DropTable(
                name: "StringsRouteLookup");

            // StringsTag is the last of the 165 drops. Once this statement succeeds, every table
            // named in this method has been removed, and their rows cannot be recovered through
            // this migration.
            migrationBuilder.DropTable(
                name: "StringsTag");
        }
    }
}
