/*
 * Defines the SQLite creation and removal of the AppData table as two private steps of the
 * DropAppDataSchema migration. Up_168 builds the table with its columns and composite key, and
 * Down_168 reverses it by dropping the table, so the two must stay in step when either changes.
 * Nullable reference annotations are disabled for the code below.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_168(MigrationBuilder migrationBuilder)
        {
            // Columns map CLR types onto SQLite storage: Guid and DateTime values are kept as
            // TEXT, while bool, int and long all use INTEGER. Only the columns marked nullable:
            // true accept NULL, and no defaults are given here, so every other column needs a
            // value on insert.
            migrationBuilder.CreateTable(
                name: "AppData",
                columns: table => new
                {
                    AppData_gdbtable = table.Column<Guid>(type: "TEXT", nullable: false),
                    AppData_gdbid = table.Column<long>(type: "INTEGER", nullable: false),
                    AppData_id = table.Column<int>(type: "INTEGER", nullable: false),
                    AppData_entityid = table.Column<int>(type: "INTEGER", nullable: false),
                    AppData_appid = table.Column<int>(type: "INTEGER", nullable: false),
                    AppData_data = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    AppData_creator = table.Column<long>(type: "INTEGER", nullable: false),
                    AppData_DBKey = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    AppData_DBSecret = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    AppData_Salt = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    AppData_Entry_ID = table.Column<int>(type: "INTEGER", nullable: false),
                    AppData_CreatedTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    AppData_ModifiedTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    AppData_SearchIndex = table.Column<string>(type: "TEXT", nullable: true),
                    AppData_LockStatus = table.Column<bool>(type: "INTEGER", nullable: false),
                    AppData_Validity = table.Column<bool>(type: "INTEGER", nullable: false),
                    AppData_RevisionStartedTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    AppData_ExternalErrorCode = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    AppData_LogicalStatus = table.Column<long>(type: "INTEGER", nullable: false),
                    AppData_FieldErrorCode = table.Column<long>(type: "INTEGER", nullable: true),
                    AppData_Flags = table.Column<long>(type: "INTEGER", nullable: false),
                    AppData_Flags2 = table.Column<long>(type: "INTEGER", nullable: false),
                    AppData_Flags3 = table.Column<long>(type: "INTEGER", nullable: false),
                    AppData_UTC_CreatedTimestamp = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the triple of table Guid, gdbid and id, so two rows may share
                    // AppData_id = 5 as long as their AppData_gdbtable or AppData_gdbid differ,
                    // while a duplicate triple is rejected.
                    table.PrimaryKey("PK_AppData", x => new { x.AppData_gdbtable, x.AppData_gdbid, x.AppData_id });
                });
        }

        /// <inheritdoc />
        private void Down_168(MigrationBuilder migrationBuilder)
        {
            // Removes the whole table with all its stored rows, undoing Up_168, so the data is not
            // kept.
            migrationBuilder.DropTable(
                name: "AppData");
        }
    }
}
