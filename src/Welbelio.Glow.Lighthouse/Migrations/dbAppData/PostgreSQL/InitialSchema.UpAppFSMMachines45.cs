/*
 * Creates the PostgreSQL table AppFSMMachines45 as one step of the initial schema migration. Each
 * row has an identity key, a required bucket link, system and user audit columns for added,
 * removed and modified, and text reference, description and state. The bucket table
 * AppFSMBuckets45 must already exist when this runs, because the foreign key points to it.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
	/// <inheritdoc />
	public partial class InitialSchema : Migration
	{
		/// <inheritdoc />
		private void Up_242(MigrationBuilder migrationBuilder)
		{
			// Unsigned CLR types are stored in signed integer and bigint columns. Only the two
			// Modified audit columns and Description allow null.
			migrationBuilder.CreateTable(
				name: "AppFSMMachines45",
				columns: table => new
				{
					Id = table.Column<uint>(type: "integer", nullable: false)
						.Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
					BucketId = table.Column<uint>(type: "integer", nullable: false),
					AddedSystem = table.Column<ulong>(type: "bigint", nullable: false),
					RemovedSystem = table.Column<ulong>(type: "bigint", nullable: false),
					ModifiedSystem = table.Column<ulong>(type: "bigint", nullable: true),
					AddedUser = table.Column<uint>(type: "integer", nullable: false),
					RemovedUser = table.Column<uint>(type: "integer", nullable: false),
					ModifiedUser = table.Column<uint>(type: "integer", nullable: true),
					Reference = table.Column<string>(type: "text", nullable: false),
					Description = table.Column<string>(type: "text", nullable: true),
					State = table.Column<string>(type: "text", nullable: false)
				},
				constraints: table =>
				{
					table.PrimaryKey("PK_AppFSMMachines45", x => x.Id);
					// Because of the cascade rule, deleting a bucket row also deletes every
					// machine row whose BucketId points to it.
					table.ForeignKey(
						name: "FK_AppFSMMachines45_AppFSMBuckets45_BucketId",
						column: x => x.BucketId,
						principalTable: "AppFSMBuckets45",
						principalColumn: "Id",
						onDelete: ReferentialAction.Cascade);
				});
		}
	}
}
