/*
 * Drops the AppCacheTags32 table when the migration is applied and rebuilds its schema when it is
 * rolled back; Up_47 and Down_47 are private steps of the partial DropAppDataTables migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_47(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its primary key and foreign key, so no separate
            // DropForeignKey call is needed first.
            migrationBuilder.DropTable(
                name: "AppCacheTags32");
        }

        /// <inheritdoc />
        private void Down_47(MigrationBuilder migrationBuilder)
        {
            // Rollback restores only the schema, not the rows deleted by Up_47; the explicit
            // nvarchar(max) type governs the columns, not maxLength.
            migrationBuilder.CreateTable(
                name: "AppCacheTags32",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags32", x => x.Id);
                    // AppCaches32 must already exist when this runs, and deleting a cache row then
                    // deletes its tag rows through the cascade.
                    table.ForeignKey(
                        name: "FK_AppCacheTags32_AppCaches32_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
