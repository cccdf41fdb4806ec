using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    [DbContext(typeof(dbAppDataSchemaContext_Sqlite))]
    [Migration("20240312115822_v0")]
    public partial class DropAppDataSchema : Migration
    {

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite rejects adding a NOT NULL column without a default, so existing rows get an
            // empty Mime.
            migrationBuilder.Sql(@"
alter table `glow`.`StaticCacheRecord` add column `Mime` TEXT not null default '';
")
            ;
        }


        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the column Up added, discarding any stored Mime values.
            migrationBuilder.Sql(
@"
alter table `glow`.`StaticCacheRecord` drop column `Mime` 
;");

        }
    }
}
