/*
 * Adds a text Mime column to the glow StaticCacheRecord table through raw SQL and drops it again
 * on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {

        private void Up_2(MigrationBuilder migrationBuilder)
        {
            // The empty-string default lets rows already in the table meet the not-null rule when
            // the column is added.
            migrationBuilder.Sql(@"
alter table `glow`.`StaticCacheRecord` add column `Mime` TEXT not null default '';
")
            ;
        }


        private void Down_2(MigrationBuilder migrationBuilder)
        {
            // Undoes Up_2, losing every stored Mime value.
            migrationBuilder.Sql(
@"
alter table `glow`.`StaticCacheRecord` drop column `Mime` 
;");

        }
    }
}
