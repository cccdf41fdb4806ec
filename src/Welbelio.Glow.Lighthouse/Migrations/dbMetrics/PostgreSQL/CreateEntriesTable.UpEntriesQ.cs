/*
 * Defines one step of an Entity Framework Core migration that adds a PostgreSQL table named
 * Entries_Q to the metrics schema. The method adds a single create-table operation to the
 * MigrationBuilder it receives; the database only changes when the migration runs. The method is
 * private, so it takes effect only when another member of this partial class calls it with that
 * builder. The table has 53 columns: a nullable text column of at most 255 characters, two
 * required numeric key columns, and fifty nullable boolean columns numbered 000 to 049. The two
 * numeric columns together form the table's identity.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable : Migration
    {
        /// <inheritdoc />
        private void Up_4(MigrationBuilder migrationBuilder)
        {
            // The column types are given as explicit PostgreSQL names, such as character
            // varying(255), bigint, integer and boolean, so the table's shape does not depend on
            // provider defaults. The maxLength of 255 matches the varchar length, and the database
            // rejects longer strings. Timestamp is stored as a 64-bit integer rather than a date
            // type, so whatever unit it counts is up to the code that writes it. Every
            // Property_NNN column is nullable, so a row may leave any of them unset and they read
            // back as null rather than false. Adding or renaming a column here changes the
            // migration's output.
            migrationBuilder.CreateTable(
                name: "Entries_Q",
                columns: table => new
                {
                    XX_A_RemoveHost = table.Column<string>(type: "character varying(255)", maxLength: 255, nullable: true),
                    Timestamp = table.Column<long>(type: "bigint", nullable: false),
                    MetadataId = table.Column<int>(type: "integer", nullable: false),
                    Property_000 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_001 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_002 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_003 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_004 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_005 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_006 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_007 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_008 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_009 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_010 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_011 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_012 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_013 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_014 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_015 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_016 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_017 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_018 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_019 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_020 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_021 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_022 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_023 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_024 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_025 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_026 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_027 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_028 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_029 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_030 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_031 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_032 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_033 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_034 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_035 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_036 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_037 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_038 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_039 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_040 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_041 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_042 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_043 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_044 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_045 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_046 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_047 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_048 = table.Column<bool>(type: "boolean", nullable: true),
                    Property_049 = table.Column<bool>(type: "boolean", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is composite, so a single Timestamp can appear on many rows
                    // as long as each has a different MetadataId. For example, (1000, 7) and
                    // (1000, 8) can both exist, but inserting (1000, 7) again fails with a key
                    // violation. Both key columns are declared non-nullable above, as a primary
                    // key requires. In PostgreSQL the key also creates a unique index ordered by
                    // Timestamp and then MetadataId, which helps lookups that filter on Timestamp
                    // or on both columns.
                    table.PrimaryKey("PK_Entries_Q", x => new { x.Timestamp, x.MetadataId });
                });
        }
    }
}
