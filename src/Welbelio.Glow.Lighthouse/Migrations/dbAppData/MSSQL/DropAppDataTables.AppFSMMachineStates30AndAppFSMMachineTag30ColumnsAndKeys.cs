/*
 * Describes, for the DropAppDataTables migration, the columns and keys of the
 * AppFSMMachineStates30 and AppFSMMachineTag30 tables through EF Core's table builders. The column
 * method returns a MachineTagRow of column builders. The two key methods take a CreateTableBuilder
 * over such row types, so their lambdas can pick key and foreign-key columns from the row.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;
public partial class DropAppDataTables : Migration
{
	private sealed partial class ColumnDefinitions
	{
		internal void BuildMachineStatesTable14(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
		{
			table.PrimaryKey("PK_AppFSMMachineStates30", x => x.Id);
			// Deleting a parent AppFSMMachines30 row makes the database delete its state rows,
			// because of the cascade rule.
			table.ForeignKey(
				name: "FK_AppFSMMachineStates30_AppFSMMachines30_FSMId",
				column: x => x.FSMId,
				principalTable: "AppFSMMachines30",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);
		}

		/// <summary>
		/// Each table.Column call adds a column to the table; the returned row only holds their
		/// builders.
		/// </summary>
		internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> AddMachineStateColumns2(ColumnsBuilder table)
		{
			// Arguments are positional, so their order must match the MachineTagRow constructor;
			// only the nvarchar(max) column accepts null.
			return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
				table.Column<Guid>(type: "uniqueidentifier", nullable: false),
				table.Column<long>(type: "bigint", nullable: false),
				table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
		}

		internal void BuildMachineTagTable9(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
		{
			// The key spans both columns, so each pair of FSMId and TagId appears once, while
			// either value alone may repeat.
			table.PrimaryKey("PK_AppFSMMachineTag30", x => new {FSMId = x.FSMId, TagId = x.TagId});
			table.ForeignKey(
				name: "FK_AppFSMMachineTag30_AppFSMBucketTags30_TagId",
				column: x => x.TagId,
				principalTable: "AppFSMBucketTags30",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);
			// Both foreign keys cascade, so deleting either the tag or the machine also deletes
			// the link row.
			table.ForeignKey(
				name: "FK_AppFSMMachineTag30_AppFSMMachines30_FSMId",
				column: x => x.FSMId,
				principalTable: "AppFSMMachines30",
				principalColumn: "Id",
				onDelete: ReferentialAction.Cascade);
		}
	}
}
