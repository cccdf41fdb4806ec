/*
 * Holds one part of a partial EF Core migration, a private step pair for the t_app_party table.
 * Up_235 creates the table and Down_235 drops it. Both only queue schema operations on the
 * MigrationBuilder they receive. This code declares no primary key, index or default for the
 * table, only column types and nullability.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
	public partial class DropAppDataTables : Microsoft.EntityFrameworkCore.Migrations.Migration
	{
		/// <inheritdoc />
		private void Up_235(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
		{
			// The column types are SQL Server types (uniqueidentifier, nvarchar, bit, datetime2),
			// so this step fits only the MSSQL provider. Most time values are bigint columns such
			// as f_created_ticks and f_updated_ticks. f_cdate is the only date column, and it is
			// nullable.
			migrationBuilder.CreateTable(
				name: "t_app_party",
				columns: table => new
				{
					f_application_id = table.Column<System.Guid>(type: "uniqueidentifier", nullable: false),
					f_project_id = table.Column<long>(type: "bigint", nullable: false),
					f_user_id = table.Column<int>(type: "int", nullable: false),
					f_operator_user_id = table.Column<int>(type: "int", nullable: false),
					f_role_id = table.Column<int>(type: "int", nullable: false),
					f_description = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
					f_session_id = table.Column<long>(type: "bigint", nullable: false),
					f_code = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
					f_code_confirmation = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
					f_url = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
					f_service_code = table.Column<int>(type: "int", nullable: false),
					f_session_id_confirmation = table.Column<long>(type: "bigint", nullable: true),
					f_parent_id = table.Column<long>(type: "bigint", nullable: true),
					f_payload = table.Column<string>(type: "nvarchar(max)", nullable: true),
					f_is_enabled = table.Column<bool>(type: "bit", nullable: false),
					f_is_deleted = table.Column<bool>(type: "bit", nullable: false),
					f_version = table.Column<long>(type: "bigint", nullable: false),
					f_name = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
					f_flags = table.Column<long>(type: "bigint", nullable: false),
					f_expiration = table.Column<long>(type: "bigint", nullable: true),
					f_created_ticks = table.Column<long>(type: "bigint", nullable: false),
					f_updated_ticks = table.Column<long>(type: "bigint", nullable: false),
					f_revision = table.Column<long>(type: "bigint", nullable: false),
					f_cdate = table.Column<System.DateTime>(type: "datetime2", nullable: true)
				});
		}

		/// <inheritdoc />
		private void Down_235(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
		{
			// Reverses Up_235 by removing the table together with all its rows. The table must
			// already exist for this DROP TABLE to succeed.
			migrationBuilder.DropTable(name: "t_app_party");
		}
	}
}
