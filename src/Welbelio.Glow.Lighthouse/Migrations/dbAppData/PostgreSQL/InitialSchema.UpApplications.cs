/*
 * Part of the InitialSchema migration for PostgreSQL: a private helper of the partial migration
 * class that creates the Applications table with all its columns and its primary key. Being
 * private, it runs only when another member of the same class calls it with the migration builder.
 * It adds no indexes or foreign keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL;

public partial class InitialSchema : Migration
{
	/// <inheritdoc />
	private void Up_68(MigrationBuilder migrationBuilder)
	{
		// Id is a non-null uuid and the only key column, under the constraint name
		// PK_Applications. The CreateTime, UpdateTime and LogoUpdateTime columns are non-null
		// bigints. The active and pending versions are each stored as separate major, minor and
		// patch integers. Every string column is nullable and capped by its character varying
		// length. The two bytea logo columns have no length in their type, so their 16777216-byte
		// maxLength is not carried by the PostgreSQL column type. Among the numeric columns, only
		// AccessDisabled and MonitorId accept null.
		migrationBuilder.CreateTable(
		name: "Applications",
		columns: table => new
		{
			Id = table.Column<Guid>(type: "uuid", nullable: false),
			CreateTime = table.Column<long>(type: "bigint", nullable: false),
			ActiveVersionMajor = table.Column<int>(type: "integer", nullable: false),
			ActiveVersionMinor = table.Column<int>(type: "integer", nullable: false),
			ActiveVersionPatch = table.Column<int>(type: "integer", nullable: false),
			DataVersion = table.Column<int>(type: "integer", nullable: false),
			UpdateTime = table.Column<long>(type: "bigint", nullable: false),
			Name = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
			Logo = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
			LogoVersion = table.Column<int>(type: "integer", nullable: false),
			LogoBackground = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
			LogoUpdateTime = table.Column<long>(type: "bigint", nullable: false),
			PendingVersionMajor = table.Column<int>(type: "integer", nullable: false),
			PendingVersionMinor = table.Column<int>(type: "integer", nullable: false),
			PendingVersionPatch = table.Column<int>(type: "integer", nullable: false),
			MultiEvaluation = table.Column<int>(type: "integer", nullable: false),
			StateMachineDefinition = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
			FSetAreaId = table.Column<int>(type: "integer", nullable: false),
			FSetDefinition = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
			FSetMacroDefinition = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
			XID = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
			XInstance = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
			SDKDataSerialized = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
			Description = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
			Version = table.Column<long>(type: "bigint", nullable: false),
			AccessDisabled = table.Column<long>(type: "bigint", nullable: true),
			AccessDisabledVersion = table.Column<long>(type: "bigint", nullable: false),
			AccessInvisible = table.Column<long>(type: "bigint", nullable: false),
			AccessInvisibleVersion = table.Column<long>(type: "bigint", nullable: false),
			MonitorId = table.Column<long>(type: "bigint", nullable: true)
		}, constraints: table => table.PrimaryKey("PK_Applications", x => x.Id));
	}
}
