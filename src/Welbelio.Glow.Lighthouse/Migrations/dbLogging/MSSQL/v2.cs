/*
 * Removes a block of numbered log tables from the SQL Server logging schema when this migration is
 * applied. The DbContext attribute ties the migration to dbLoggingSchemaContext_MSSQL. Entity
 * Framework orders migrations by the id in the Migration attribute, so Up runs after each
 * migration for that context with an earlier id. Up issues 75 DropTable operations: the
 * LogEntryProperty, LogEntries and Rays tables, each family numbered 25 through 49, dropped one
 * family after another in that order. All rows held in those tables are deleted with them, and
 * nothing in Up copies them elsewhere.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.MSSQL
{
    [DbContext(typeof(dbLoggingSchemaContext_MSSQL))]
    [Migration("20250704054449_v2")]
    public partial class v2 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The 25 LogEntryProperty tables go first. SQL Server refuses DROP TABLE on a table
            // that another table's foreign key still references. If any table in this list
            // references another one in it, the referencing table must stay earlier in the
            // sequence when drops are reordered or added.
            migrationBuilder.DropTable(
                name: "LogEntryProperty25");

            // The suffixes run in steps of one with no gaps, and each suffix appears exactly once
            // per family. Suffix 26 here pairs with LogEntries26 and Rays26 further down.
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

            // Each DropTable call only records an operation on migrationBuilder. The SQL runs
            // later, when the migration is applied, in the same order as the calls.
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

            // Suffix 49 is the last in every family. No table with a suffix below 25 or above 49
            // is named in Up, so such tables are left untouched.
            migrationBuilder.DropTable(
                name: "LogEntryProperty49");

            // The 25 LogEntries tables are dropped only after every LogEntryProperty table is
            // gone.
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

            // A table that does not exist makes its generated DROP TABLE fail, which stops the
            // migration at that step. Entity Framework writes a migration into its history table
            // only after the whole migration succeeds, so a failed run is not marked as applied.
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

            // The Rays family comes last, after both other families have been fully dropped.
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

            // Rays49 is the 75th and final drop. After it runs, none of the tables named in Up
            // remain, so any query against them fails at runtime.
            migrationBuilder.DropTable(
                name: "Rays49");
        }
    }
}
