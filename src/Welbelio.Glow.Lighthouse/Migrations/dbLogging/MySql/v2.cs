/*
 * Defines a schema migration for the MySQL logging context that removes the numbered table sets 25
 * through 49. The DbContext attribute ties it to dbLoggingSchemaContext_MySql, so it runs only
 * when that context is migrated. The Migration id sorts after v1's, so v1 is always applied first
 * and EF Core records this id in its history table once Up completes. Up issues one DropTable per
 * table in three groups of 25: the property tables, then the entry tables, then the ray tables, 75
 * drops in all. Nothing is created or altered, so every row held in those tables is lost when the
 * migration is applied.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MySql
{
    [DbContext(typeof(dbLoggingSchemaContext_MySql))]
    [Migration("20250704054440_v2")]
    public partial class v2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The drops run in the order written. MySQL commits each DROP TABLE implicitly, so if
            // one drop fails partway through, the tables dropped before it stay gone. Each call
            // expects its table to exist, and a missing table makes its generated statement fail.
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

            // Suffixes run consecutively from 25 to 49 with none skipped. If the range changes,
            // edit all three groups together so each suffix keeps its property, entry and ray
            // tables in step.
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

            // Entry tables start only after all 25 property tables are gone. For example,
            // LogEntries25 is dropped well after LogEntryProperty25. If a property table still
            // referenced an entry table by foreign key, MySQL would refuse this drop, so moving
            // this group earlier could stop the migration here.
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

            // This group follows the same suffix order as the property group above, one table per
            // suffix from 25 to 49.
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

            // Ray tables form the last group. This keeps them behind both groups above, so any
            // foreign key from an entry or property table to a ray table is already gone when
            // these drops run.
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

            // Like every call in this method, this removes the table's data as well as its
            // structure. Nothing in Up copies rows elsewhere first.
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

            // Rays49 is the final drop. After it, no property, entry or ray table with a suffix
            // from 25 to 49 remains, while tables with any other suffix are left as they were.
            migrationBuilder.DropTable(
                name: "Rays49");
        }
    }
}
