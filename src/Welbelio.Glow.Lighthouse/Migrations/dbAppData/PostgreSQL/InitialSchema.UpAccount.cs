/*
 * Adds a step to the InitialSchema migration that creates the PostgreSQL "account" table, with its
 * columns and a primary key on Id. Up_71 is private, so it runs only when called from within
 * InitialSchema, and it needs the MigrationBuilder that the migration passes in.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

/// <inheritdoc />
public partial class InitialSchema : Migration
{
	/// <inheritdoc />
	private void Up_71(MigrationBuilder migrationBuilder)
	{
		// Each property name of the anonymous object becomes a column name. The string columns map
		// to character varying(n) with a matching maxLength, and Email and PhoneNumber are bytea
		// capped at 16777216 bytes. Only the string and bytea columns, plus
		// view_claimed_clients_fn and SecondsSinceEpochStart, accept null. Every other numeric
		// column is NOT NULL and has no default here, so each insert must supply a value for it.
		migrationBuilder.CreateTable(
			name: "account",
			columns: table => new
			{
				Id = table.Column<Guid>(type: "uuid", nullable: false),
				CTime = table.Column<long>(type: "bigint", nullable: false),
				MTime = table.Column<int>(type: "integer", nullable: false),
				H_createdBy = table.Column<int>(type: "integer", nullable: false),
				H_modifiedBy = table.Column<int>(type: "integer", nullable: false),
				H_ownedBy = table.Column<int>(type: "integer", nullable: false),
				M_statusDescriptionID = table.Column<long>(type: "bigint", nullable: false),
				Firstname = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
				Email = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
				S_PasswordHash = table.Column<int>(type: "integer", nullable: false),
				PhoneNumber = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
				D_LastLoginTime = table.Column<long>(type: "bigint", nullable: false),
				D_s = table.Column<int>(type: "integer", nullable: false),
				D_t = table.Column<int>(type: "integer", nullable: false),
				D_min = table.Column<int>(type: "integer", nullable: false),
				D_h = table.Column<int>(type: "integer", nullable: false),
				cron_expression = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
				D_m = table.Column<int>(type: "integer", nullable: false),
				IdentificationData = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
				S_WebauthnCredentials = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
				authCertificateThumbprint = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
				ClaimedAccountID_auth_cert_chain = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
				ClaimedAccountIDs = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
				PermissionV3 = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
				OrderIndex = table.Column<long>(type: "bigint", nullable: false),
				view_claimed_clients_fn = table.Column<long>(type: "bigint", nullable: true),
				ChallengeCounter = table.Column<long>(type: "bigint", nullable: false),
				LoginAttemptsCounter = table.Column<long>(type: "bigint", nullable: false),
				D_AttemptsCounter = table.Column<long>(type: "bigint", nullable: false),
				SecondsSinceEpochStart = table.Column<long>(type: "bigint", nullable: true)
			},
			constraints: table =>
			{
				// The key is named "PK_account" and covers only Id, a non-nullable uuid column.
				// PostgreSQL therefore rejects any insert whose Id repeats an existing one.
				// Nothing in this table definition generates the Id value.
				table.PrimaryKey("PK_account", x => x.Id);
			});
	}
}
