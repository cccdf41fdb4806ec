/*
 * Creates and drops the SQL Server table AppCacheTags18, whose rows each tie tag text to one row
 * of AppCaches18, as one step of the DropAppDataTables migration. Up_40 builds the table and
 * Down_40 removes it, so the two undo each other.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_40(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column starting at 1 and stepping by 1, so the server assigns it
            // on insert; EntryTags and Tag may be null.
            migrationBuilder.CreateTable(
                name: "AppCacheTags18",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    EntryTags = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    Tag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags18", x => x.Id);
                    // This key needs AppCaches18 to exist before Up_40 runs; with cascade delete,
                    // removing a cache row also removes all its tag rows.
                    table.ForeignKey(
                        name: "FK_AppCacheTags18_AppCaches18_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        private void Down_40(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its primary and foreign keys, which reverses Up_40.
            migrationBuilder.DropTable(
                name: "AppCacheTags18");
        }
    }
}
