/*
 * Creates two PostgreSQL link tables, AppJobTag20 and AppJobTag21, as one step of the partial
 * InitialSchema migration's Up work; each row ties one job to one queue tag, with an optional
 * message of up to 16384 characters.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using System;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
	/// <inheritdoc />
	private void Up_135(MigrationBuilder migrationBuilder)
	{
		// The referenced tables AppJobQueueTags20 and AppJobs20 must already exist when this runs,
		// or the foreign keys fail.
		migrationBuilder.CreateTable(
			name: "AppJobTag20",
			columns: table => new
			{
				TagId = table.Column<Guid>(type: "uuid", nullable: false),
				JobId = table.Column<long>(type: "bigint", nullable: false),
				Message = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
			},
			constraints: table =>
			{
				// The composite key allows each tag at most once per job and leads with JobId, so
				// lookups by job use the key index.
				table.PrimaryKey("PK_AppJobTag20", x => new { x.JobId, x.TagId });
				// Deleting a tag removes its link rows.
				table.ForeignKey(
					name: "FK_AppJobTag20_AppJobQueueTags20_TagId",
					column: x => x.TagId,
					principalTable: "AppJobQueueTags20",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
				// Deleting a job removes its link rows.
				table.ForeignKey(
					name: "FK_AppJobTag20_AppJobs20_JobId",
					column: x => x.JobId,
					principalTable: "AppJobs20",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			});

		// Same layout as AppJobTag20, but tied to the 21 tables.
		migrationBuilder.CreateTable(
			name: "AppJobTag21",
			columns: table => new
			{
				TagId = table.Column<Guid>(type: "uuid", nullable: false),
				JobId = table.Column<long>(type: "bigint", nullable: false),
				Message = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
			},
			constraints: table =>
			{
				table.PrimaryKey("PK_AppJobTag21", x => new { x.JobId, x.TagId });
				table.ForeignKey(
					name: "FK_AppJobTag21_AppJobQueueTags21_TagId",
					column: x => x.TagId,
					principalTable: "AppJobQueueTags21",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
				table.ForeignKey(
					name: "FK_AppJobTag21_AppJobs21_JobId",
					column: x => x.JobId,
					principalTable: "AppJobs21",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			});
	}
}
