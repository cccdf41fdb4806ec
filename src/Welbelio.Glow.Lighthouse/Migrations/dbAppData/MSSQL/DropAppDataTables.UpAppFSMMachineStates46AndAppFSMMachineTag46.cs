/*
 * Creates two SQL Server tables as part of this migration's Up step: a states table with a Guid
 * key tied to a machine row, and a join table linking machines to bucket tags with an optional
 * text value. Every foreign key here cascades deletes from its parent row.
 */
#region

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#endregion

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
	/// <inheritdoc />
	private void Up_241(MigrationBuilder migrationBuilder)
	{
		migrationBuilder.CreateTable(
			"AppFSMMachineStates46",
			table => new {
				Id = table.Column<Guid>("uniqueidentifier", nullable: false),
				FSMId = table.Column<Guid>("uniqueidentifier", nullable: false)
			},
			constraints: table => {
				table.PrimaryKey("PK_AppFSMMachineStates46", x => x.Id);
				table.ForeignKey(
					"FK_AppFSMMachineStates46_AppFSMMachines46_FSMId",
					x => x.FSMId,
					"AppFSMMachines46",
					"Id",
					onDelete: ReferentialAction.Cascade
				);
			}
		);

		migrationBuilder.CreateTable(
			"AppFSMMachineTag46",
			table => new {
				FSMId = table.Column<Guid>("uniqueidentifier", nullable: false),
				TagId = table.Column<long>("bigint", nullable: false),
				Value = table.Column<string>("nvarchar(max)", maxLength: 16384, nullable: true)
			},
			constraints: table => {
				// The composite key allows one Value per machine-and-tag pair, so inserting the
				// same pair twice fails.
				table.PrimaryKey("PK_AppFSMMachineTag46", x => new {
					x.FSMId,
					x.TagId
				});
				table.ForeignKey(
					"FK_AppFSMMachineTag46_AppFSMBucketTags46_TagId",
					x => x.TagId,
					"AppFSMBucketTags46",
					"Id",
					onDelete: ReferentialAction.Cascade
				);
				// Deleting either the tag or the machine removes the matching join rows.
				table.ForeignKey(
					"FK_AppFSMMachineTag46_AppFSMMachines46_FSMId",
					x => x.FSMId,
					"AppFSMMachines46",
					"Id",
					onDelete: ReferentialAction.Cascade
				);
			}
		);
	}
}
