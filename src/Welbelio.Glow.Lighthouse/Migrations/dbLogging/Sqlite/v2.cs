/*
 * Drops 75 logging tables from the SQLite logging database and creates none. Up removes three
 * families of numbered tables, LogEntryProperty, LogEntries and Rays, each numbered 25 through 49.
 * It drops every property table first, then every entry table, then every ray table. The DbContext
 * attribute binds the migration to dbLoggingSchemaContext_Sqlite, so EF Core applies it only when
 * that context's migrations run. EF Core orders migrations by the identifier in the Migration
 * attribute. Down is empty, so reverting this migration recreates nothing.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.Sqlite
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Welbelio.Glow.Lighthouse.LoggingDatabase;

    /// <inheritdoc />
    [DbContext(typeof(dbLoggingSchemaContext_Sqlite))]
    [Migration("20250704054431_v2")]
    public partial class v2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The first group covers LogEntryProperty25 through LogEntryProperty49, 25 tables.
            // Each DropTable call removes the table together with every row it holds, and nothing
            // copies those rows anywhere first. No drop checks whether its table exists, so a
            // database missing any listed name makes the migration stop at that step. Tables
            // numbered below 25 are not touched here.
            migrationBuilder.DropTable(
                name: "LogEntryProperty25");

            migrationBuilder.DropTable(
                name: "LogEntryProperty26");

            migrationBuilder.DropTable(
                name: "LogEntryProperty27");

            migrationBuilder.DropTable(
                name: "LogEntryProperty28");

            // The drops run one by one in source order. If one fails, the tables listed after it
            // are still present.
            migrationBuilder.DropTable(
                name: "LogEntryProperty29");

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

            // The second group, LogEntries25 through LogEntries49, starts only after all 25
            // property tables are gone. It uses the same number range as the first group. Changing
            // the range here without changing the other two groups would leave some tables of one
            // family in place while their numbered counterparts are removed.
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

            // LogEntries36 falls in the middle of the 25-to-49 range. This group follows the same
            // pattern as the others, one call per number with nothing skipped.
            migrationBuilder.DropTable(
                name: "LogEntries37");

            migrationBuilder.DropTable(
                name: "LogEntries38");

            migrationBuilder.DropTable(
                name: "LogEntries39");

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

            // The third group, Rays25 through Rays49, comes last, after both the property and
            // entry groups. That puts the total at 25 drops in each of the three families, 75 in
            // all.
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

            // Rays49 is the last table this migration drops, and Up returns after it. Because Down
            // adds no operations, rolling the database back past this migration leaves all 75
            // tables absent rather than restoring them.
            migrationBuilder.DropTable(
                name: "Rays49");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
