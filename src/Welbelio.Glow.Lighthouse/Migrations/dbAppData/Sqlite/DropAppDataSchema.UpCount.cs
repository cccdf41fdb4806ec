/*
 * Creates the SQLite table "Count" inside a private helper of the partial DropAppDataSchema
 * migration. The helper only builds the table definition; columns, their SQLite storage types and
 * the primary key are all declared in one CreateTable call. Guid values are stored as TEXT, bool
 * as INTEGER and byte arrays as BLOB, following SQLite's type affinities.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_171(MigrationBuilder migrationBuilder)
        {
            // Declared types are plain TEXT or BLOB, so the maxLength values (262144 = 2^18,
            // 16777216 = 2^24) are model metadata rather than limits SQLite enforces on stored
            // data. Only the string and byte-array columns are nullable; every numeric, Guid and
            // bool column is required.
            migrationBuilder.CreateTable(
                name: "Count",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    GlowUniqueID = table.Column<Guid>(type: "TEXT", nullable: false),
                    hologram = table.Column<int>(type: "INTEGER", nullable: false),
                    illuminate = table.Column<int>(type: "INTEGER", nullable: false),
                    inline = table.Column<bool>(type: "INTEGER", nullable: false),
                    job = table.Column<int>(type: "INTEGER", nullable: false),
                    lost = table.Column<int>(type: "INTEGER", nullable: false),
                    srvstr = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    status = table.Column<int>(type: "INTEGER", nullable: false),
                    str = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    strtype = table.Column<int>(type: "INTEGER", nullable: false),
                    strA = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    strB = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    valA = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    valB = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    valC = table.Column<int>(type: "INTEGER", nullable: false),
                    valE = table.Column<long>(type: "INTEGER", nullable: false),
                    valF = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the single-column key; with the Autoincrement annotation SQLite
                    // generates new Ids and does not reuse deleted ones.
                    table.PrimaryKey("PK_Count", x => x.Id);
                });
        }
    }
}
