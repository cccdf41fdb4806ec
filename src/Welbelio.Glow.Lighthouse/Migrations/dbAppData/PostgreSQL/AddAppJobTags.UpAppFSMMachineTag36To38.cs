/*
 * Adds three many-to-many link tables, AppFSMMachineTag36 through 38, each pairing an FSMId with a
 * TagId so that a machine row can carry several tags and a tag can sit on several machines. Each
 * table is built the same way, and only the numeric suffix on it and on its two principal tables
 * changes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(Welbelio.Glow.Lighthouse.AppDataDatabase.dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
			// AppFSMBucketTags36 and AppFSMMachines36 must already exist with an Id column, or the
			// foreign keys below fail when this runs.
			migrationBuilder.CreateTable(
				name: "AppFSMMachineTag36",
				columns: table => new
				{
					FSMId = table.Column<long>(type: "bigint", nullable: false),
					TagId = table.Column<long>(type: "bigint", nullable: false)
				},
				constraints: table =>
				{
					// The composite key on (FSMId, TagId) rejects a duplicate pair, so a tag links
					// to one machine only once; inserting (5, 9) twice fails.
					table.PrimaryKey("PK_AppFSMMachineTag36", x => new { x.FSMId, x.TagId });
					// Deleting a tag row also removes its link rows here.
					table.ForeignKey(
						name: "FK_AppFSMMachineTag36_AppFSMBucketTags36_TagId",
						column: x => x.TagId,
						principalTable: "AppFSMBucketTags36",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					// Deleting a machine row likewise removes all its tag links.
					table.ForeignKey(
						name: "FK_AppFSMMachineTag36_AppFSMMachines36_FSMId",
						column: x => x.FSMId,
						principalTable: "AppFSMMachines36",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});
			// Same shape as the 36 table, bound to the 37 principal tables.
			migrationBuilder.CreateTable(
				name: "AppFSMMachineTag37",
				columns: table => new
				{
					FSMId = table.Column<long>(type: "bigint", nullable: false),
					TagId = table.Column<long>(type: "bigint", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppFSMMachineTag37", x => new { x.FSMId, x.TagId });
					table.ForeignKey(
						name: "FK_AppFSMMachineTag37_AppFSMBucketTags37_TagId",
						column: x => x.TagId,
						principalTable: "AppFSMBucketTags37",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					table.ForeignKey(
						name: "FK_AppFSMMachineTag37_AppFSMMachines37_FSMId",
						column: x => x.FSMId,
						principalTable: "AppFSMMachines37",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});
			// Same shape for 38; both keys point at 38 tables, so a link never mixes suffixes.
			migrationBuilder.CreateTable(
				name: "AppFSMMachineTag38",
				columns: table => new
				{
					FSMId = table.Column<long>(type: "bigint", nullable: false),
					TagId = table.Column<long>(type: "bigint", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppFSMMachineTag38", x => new { x.FSMId, x.TagId });
					table.ForeignKey(
						name: "FK_AppFSMMachineTag38_AppFSMBucketTags38_TagId",
						column: x => x.TagId,
						principalTable: "AppFSMBucketTags38",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					table.ForeignKey(
						name: "FK_AppFSMMachineTag38_AppFSMMachines38_FSMId",
						column: x => x.FSMId,
						principalTable: "AppFSMMachines38",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});
		}
	}
}
