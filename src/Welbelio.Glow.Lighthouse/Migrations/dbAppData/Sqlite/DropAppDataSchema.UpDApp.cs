/*
 * Defines, inside the partial migration class, a private step that builds the SQLite table dApp
 * with its columns, their store types, lengths and nullability, and a single-column primary key.
 * The method only issues schema operations to the MigrationBuilder it receives; it reads and
 * returns no data, and nothing here drops the table.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        private void Up_198(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // SQLite stores the Guid, string and DateTime columns as TEXT and the integer and bool
            // columns as INTEGER; SQLite does not enforce maxLength on TEXT. Columns with nullable
            // false become NOT NULL, so every insert must supply them, while the nullable ones may
            // be left out.
            migrationBuilder.CreateTable(
                name: "dApp",
                columns: table => new
                {
                    UID = table.Column<System.Guid>(type: "TEXT", nullable: false),
                    ReleaseC = table.Column<long>(type: "INTEGER", nullable: false),
                    ReleaseD = table.Column<int>(type: "INTEGER", nullable: false),
                    ReleaseM = table.Column<int>(type: "INTEGER", nullable: false),
                    Version = table.Column<int>(type: "INTEGER", nullable: false),
                    VersionStr = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    ReleaseU = table.Column<long>(type: "INTEGER", nullable: false),
                    UIDStr = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    IDStr = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    Title = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    Host = table.Column<int>(type: "INTEGER", nullable: false),
                    Category = table.Column<long>(type: "INTEGER", nullable: true),
                    Port = table.Column<long>(type: "INTEGER", nullable: true),
                    TCP = table.Column<string>(type: "TEXT", nullable: true),
                    UDP = table.Column<bool>(type: "INTEGER", nullable: false),
                    Path = table.Column<bool>(type: "INTEGER", nullable: false),
                    Version2 = table.Column<long>(type: "INTEGER", nullable: false),
                    VersionStr2 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    Version3 = table.Column<long>(type: "INTEGER", nullable: false),
                    DateStart = table.Column<long>(type: "INTEGER", nullable: true),
                    DateEnd = table.Column<long>(type: "INTEGER", nullable: false),
                    Description = table.Column<long>(type: "INTEGER", nullable: false),
                    Dependencies = table.Column<long>(type: "INTEGER", nullable: false),
                    Dependents = table.Column<System.DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // UID alone is the key, so each row needs its own non-null Guid, and since it
                    // is kept as TEXT, duplicates are checked on the stored text value.
                    table.PrimaryKey("PK_dApp", x => x.UID);
                });
        }
    }
}
