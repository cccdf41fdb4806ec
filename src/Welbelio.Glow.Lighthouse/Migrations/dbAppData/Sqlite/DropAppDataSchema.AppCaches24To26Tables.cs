/*
 * Defines three SQLite cache tables, AppCaches24, AppCaches25 and AppCaches26, as one step of the
 * partial DropAppDataSchema migration. Up_5 creates them with identical columns, and Down_5 drops
 * the same three tables. There are no foreign keys between them, so neither method depends on the
 * order of its statements.
 */
#region Usings

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#endregion
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_5(MigrationBuilder migrationBuilder)
        {
            // Id is an INTEGER primary key with the Sqlite:Autoincrement annotation, so SQLite
            // hands out ids that are not reused after rows are deleted. KEY and VALUE are nullable
            // TEXT limited to 1024 and 4096 characters; SQLite itself does not enforce these
            // lengths. iat is a nullable integer, exp and exp_time are text, and now is the only
            // other non-nullable column.
            migrationBuilder.CreateTable(
                name: "AppCaches24",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    KEY = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    VALUE = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    iat = table.Column<long>(type: "INTEGER", nullable: true),
                    exp = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    exp_time = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    now = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // A row inserted without a value for now fails, because that column is
                    // non-nullable and has no default.
                    table.PrimaryKey("PK_AppCaches24", x => x.Id);
                });

            // Uses the same column set as AppCaches24, so a schema change meant for all three
            // tables must be repeated in each CreateTable call.
            migrationBuilder.CreateTable(
                name: "AppCaches25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    KEY = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    VALUE = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    iat = table.Column<long>(type: "INTEGER", nullable: true),
                    exp = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    exp_time = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    now = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCaches25", x => x.Id);
                });

            // Last of the three identical tables created by Up_5.
            migrationBuilder.CreateTable(
                name: "AppCaches26",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    KEY = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    VALUE = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    iat = table.Column<long>(type: "INTEGER", nullable: true),
                    exp = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    exp_time = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    now = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCaches26", x => x.Id);
                });
        }

        /// <summary>
        /// Reverses Up_5 by dropping all three tables together with any rows they hold.
        /// </summary>
        private void Down_5(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AppCaches24");

            migrationBuilder.DropTable(
                name: "AppCaches25");

            migrationBuilder.DropTable(
                name: "AppCaches26");
        }
    }
}
