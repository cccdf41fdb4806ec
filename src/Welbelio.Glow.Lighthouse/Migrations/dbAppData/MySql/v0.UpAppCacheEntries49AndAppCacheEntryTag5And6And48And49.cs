using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
		/// <inheritdoc />
		private void Up_74(MigrationBuilder migrationBuilder)
		{
			// Created before the link tables because AppCacheEntryTag49 has a foreign key to it,
			// and MySQL needs the referenced table to exist first. Id is an auto-increment bigint,
			// matching the bigint CacheEntryId columns that point at it.
			migrationBuilder.CreateTable(
				name: "AppCacheEntries49",
				columns: table => new
				{
					Id = table.Column<long>(type: "bigint", nullable: false)
						.Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppCacheEntries49", x => x.Id);
				});

			// Every table named as a principal below, other than AppCacheEntries49, must already
			// exist when this runs.
			migrationBuilder.CreateTable(
				name: "AppCacheEntryTag48",
				columns: table => new
				{
					CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
					CacheTagId = table.Column<long>(type: "bigint", nullable: false)
				},
				constraints: table =>
				{
					// The two-column key lets an entry carry many tags and a tag belong to many
					// entries, but stores each entry–tag pair at most once; inserting the same
					// pair again fails.
					table.PrimaryKey("PK_AppCacheEntryTag48", x => new { x.CacheEntryId, x.CacheTagId });
					// Both keys cascade, so deleting an entry or a tag also deletes its link rows
					// and no link outlives either side.
					table.ForeignKey(
						name: "FK_AppCacheEntryTag48_AppCacheEntries48_CacheEntryId",
						column: x => x.CacheEntryId,
						principalTable: "AppCacheEntries48",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					table.ForeignKey(
						name: "FK_AppCacheEntryTag48_AppCacheTags48_CacheTagId",
						column: x => x.CacheTagId,
						principalTable: "AppCacheTags48",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});

			migrationBuilder.CreateTable(
				name: "AppCacheEntryTag49",
				columns: table => new
				{
					CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
					CacheTagId = table.Column<long>(type: "bigint", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppCacheEntryTag49", x => new { x.CacheEntryId, x.CacheTagId });
					table.ForeignKey(
						name: "FK_AppCacheEntryTag49_AppCacheEntries49_CacheEntryId",
						column: x => x.CacheEntryId,
						principalTable: "AppCacheEntries49",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					table.ForeignKey(
						name: "FK_AppCacheEntryTag49_AppCacheTags49_CacheTagId",
						column: x => x.CacheTagId,
						principalTable: "AppCacheTags49",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});

			migrationBuilder.CreateTable(
				name: "AppCacheEntryTag5",
				columns: table => new
				{
					CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
					CacheTagId = table.Column<long>(type: "bigint", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppCacheEntryTag5", x => new { x.CacheEntryId, x.CacheTagId });
					table.ForeignKey(
						name: "FK_AppCacheEntryTag5_AppCacheEntries5_CacheEntryId",
						column: x => x.CacheEntryId,
						principalTable: "AppCacheEntries5",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					table.ForeignKey(
						name: "FK_AppCacheEntryTag5_AppCacheTags5_CacheTagId",
						column: x => x.CacheTagId,
						principalTable: "AppCacheTags5",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});

			migrationBuilder.CreateTable(
				name: "AppCacheEntryTag6",
				columns: table => new
				{
					CacheEntryId = table.Column<long>(type: "bigint", nullable: false),
					CacheTagId = table.Column<long>(type: "bigint", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppCacheEntryTag6", x => new { x.CacheEntryId, x.CacheTagId });
					table.ForeignKey(
						name: "FK_AppCacheEntryTag6_AppCacheEntries6_CacheEntryId",
						column: x => x.CacheEntryId,
						principalTable: "AppCacheEntries6",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
					table.ForeignKey(
						name: "FK_AppCacheEntryTag6_AppCacheTags6_CacheTagId",
						column: x => x.CacheTagId,
						principalTable: "AppCacheTags6",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});
		}
	}
}
