/*
 * Removes the numbered tables 25 through 49 of three families, LogEntryProperty, LogEntries and
 * Rays, from the PostgreSQL logging database. It does this as an Entity Framework Core migration,
 * which its attributes bind to dbLoggingSchemaContext_PostgreSQL. Up records one DropTable
 * operation per table, 75 in all, and the migrations runner turns them into SQL and runs them in
 * the order recorded. Each family is dropped in full before the next one starts. Tables outside
 * the range 25 to 49 are not named here and are not touched.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.PostgreSQL
{
    [DbContext(typeof(dbLoggingSchemaContext_PostgreSQL))]
    [Migration("20250704054457_v2")]
    public partial class v2 : Migration
    {
        /// <summary>
        /// Up only records operations on the builder, and nothing reaches the database until the
        /// migrations runner applies them. The runner then writes this migration's id into the
        /// history table, so the same drops are not attempted again on later runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Property tables go first. DropTable emits a plain DROP TABLE with no cascade. If any
            // table here is referenced by a foreign key from another, the referencing table must
            // be dropped earlier. Keep the order property, entries, rays when adding or removing
            // names.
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
            // Entry tables 25 to 49 follow once every property table in the same range is gone. A
            // name that does not exist makes its DROP fail and stops the migration. The list must
            // therefore match, table for table, the schema left by earlier migrations.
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
            // Rays tables come last. After this step, none of the three families has a table
            // numbered 25 to 49, and any rows those tables held are lost, because dropping a table
            // removes its data along with its structure.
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
            migrationBuilder.DropTable(
                name: "Rays49");
        }
    }
}
