/*
 * Adds one step of a partial migration: it creates two int sequences starting at 1 and an
 * Entries_QE table in the dbMetrics schema, and removes them again. Up_5 and Down_5 are private,
 * so they run only when called from within this class.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable : Migration
    {
        /// <inheritdoc />
        private void Up_5(MigrationBuilder migrationBuilder)
        {
			// Both sequences are typed int and start at 1, so the first value each one issues is
			// 1.
			migrationBuilder.CreateSequence<int>(
				name: "Entries_QE_MetadataValues.Id",
				schema: "dbMetrics",
				startValue: 1L);

			migrationBuilder.CreateSequence<int>(
				name: "Entries_QE_MetadataProperties.Id",
				schema: "dbMetrics",
				startValue: 1L);

			// FiberId is uint and PhotonId is ushort on the .NET side, but they are stored as the
			// signed PostgreSQL types integer and smallint.
			migrationBuilder.CreateTable(
				name: "Entries_QE",
				schema: "dbMetrics",
				columns: table => new
				{
					Timestamp = table.Column<long>(type: "bigint", nullable: false),
					MetadataId = table.Column<int>(type: "integer", nullable: false),
					FiberId = table.Column<uint>(type: "integer", nullable: false),
					PhotonId = table.Column<ushort>(type: "smallint", nullable: false),
					Value = table.Column<float>(type: "real", nullable: false)
				},
				constraints: table =>
				{
					// With this composite key, a Timestamp can hold only one row per MetadataId,
					// and a second row with the same pair is rejected.
					table.PrimaryKey("PK_Entries_QE", x => new { x.Timestamp, x.MetadataId });
				});
        }

        /// <inheritdoc />
        private void Down_5(MigrationBuilder migrationBuilder)
        {
            // Down_5 reverses Up_5 by dropping the table first and then both sequences.
            migrationBuilder.DropTable(
                name: "Entries_QE",
                schema: "dbMetrics");

			migrationBuilder.DropSequence(
				name: "Entries_QE_MetadataValues.Id",
				schema: "dbMetrics");

			migrationBuilder.DropSequence(
				name: "Entries_QE_MetadataProperties.Id",
				schema: "dbMetrics");
		}
    }
}
