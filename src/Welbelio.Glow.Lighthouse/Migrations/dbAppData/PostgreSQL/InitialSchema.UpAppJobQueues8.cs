/*
 * Creates the AppJobQueues8 table as one step of the initial PostgreSQL schema. Up_26 is private,
 * so it takes effect only when called from within the InitialSchema class.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL {
	/// <inheritdoc />
	public partial class InitialSchema : Migration {
		/// <inheritdoc />
		private void Up_26(MigrationBuilder migrationBuilder) {
			// Id is generated by default as an identity, so PostgreSQL assigns it unless an insert
			// supplies one. ReportBackEvery, ShouldStop and Success are NOT NULL with no database
			// default, so inserts must provide them.
			migrationBuilder.CreateTable(
				name: "AppJobQueues8",
				columns: table => new {
					Id = table.Column<long>(type: "bigint", nullable: false)
						.Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
					ChannelName = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
					ChannelRef = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
					CommitLog = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
					CourierUnitId = table.Column<long>(type: "bigint", nullable: true),
					DeployMessage = table.Column<string>(type: "text", nullable: true),
					DeployStatus = table.Column<string>(type: "text", nullable: true),
					ReportBackEvery = table.Column<int>(type: "integer", nullable: false),
					ShouldStop = table.Column<bool>(type: "boolean", nullable: false),
					Success = table.Column<bool>(type: "boolean", nullable: false)
				},
				constraints: table => {
					// The named primary key on Id makes each generated Id unique.
					table.PrimaryKey("PK_AppJobQueues8", x => x.Id);
				});
		}
	}
}
