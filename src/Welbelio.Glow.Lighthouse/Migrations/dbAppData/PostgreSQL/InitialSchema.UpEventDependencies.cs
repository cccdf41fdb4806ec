/*
 * Adds the EventDependencies table to the PostgreSQL schema as one step of this migration's Up
 * path. The method only records a CreateTable operation on the supplied MigrationBuilder, and
 * Entity Framework Core runs the SQL later when the migration is applied. Because it is private,
 * it runs only when another member of InitialSchema calls it with that builder.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
	/// <inheritdoc />
    public partial class InitialSchema : Migration
	{
		/// <inheritdoc />
		private void Up_InitialSchema_88( MigrationBuilder migrationBuilder )
		{
	// Every identifier, count and flag column is non-nullable, so each inserted row must supply
	// them. The text, JSON, image and function columns may be null, and so may ContentsUBUS and
	// SenderBusID. PostgreSQL enforces the character varying(n) limits, so a 4097-character
	// TargetImageRelFilename is rejected. The bytea columns take no length modifier, so their
	// maxLength of 16777216 (16 × 1024 × 1024 bytes) is model metadata and is not checked by the
	// database. TargetImageSize and SenderImageSize are separate columns and are not computed from
	// the stored image bytes.
	migrationBuilder.CreateTable(
				name: "EventDependencies",
				columns: table => new
				{
					UUID = table.Column<Guid>(type: "uuid", nullable: false),
					ParentID = table.Column<long>(type: "bigint", nullable: false),
					BusID = table.Column<int>(type: "integer", nullable: false),
					TargetBusID = table.Column<int>(type: "integer", nullable: false),
					ReceiverType = table.Column<int>(type: "integer", nullable: false),
					TargetObjectID = table.Column<int>(type: "integer", nullable: false),
					EventID = table.Column<long>(type: "bigint", nullable: false),
					TargetImageRelFilename = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
					TargetImageContents = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
					SenderObjectType = table.Column<int>(type: "integer", nullable: false),
					SenderImageContents = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
					SenderObjectID = table.Column<long>(type: "bigint", nullable: false),
					AcceptedEvents = table.Column<int>(type: "integer", nullable: false),
					WaitForEvents = table.Column<int>(type: "integer", nullable: false),
					WaitSystemEvents = table.Column<int>(type: "integer", nullable: false),
					Events = table.Column<int>(type: "integer", nullable: false),
					SenderBusUsername = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
					TargetViewID = table.Column<int>(type: "integer", nullable: false),
					AcceptedEventsJSON = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
					WaitForEventsJSON = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
					TargetFunction = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
					TargetSubfunction = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
					TargetBusUsername = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
					SenderObjectText = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
					UBUS = table.Column<long>(type: "bigint", nullable: false),
					ContentsUBUS = table.Column<long>(type: "bigint", nullable: true),
					TargetImageSize = table.Column<long>(type: "bigint", nullable: false),
					SenderImageSize = table.Column<long>(type: "bigint", nullable: false),
					eventDate = table.Column<long>(type: "bigint", nullable: false),
					SenderBusID = table.Column<long>(type: "bigint", nullable: true),
				});
		}
	}
}
