/*
 * Sets out part of the PostgreSQL schema for the AppFSM tables: the key and foreign-key
 * constraints of a machine-states table and a machine-tag link table, plus a three-column
 * definition typed as a tag row. The methods belong to a nested ColumnDefinitions helper. Each one
 * works only through the Entity Framework Core migration builder it receives and keeps no state of
 * its own. Every foreign key here points at AppFSMMachines23 or AppFSMBucketTags23, so PostgreSQL
 * needs those tables to exist before these constraints are emitted.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#pragma warning disable CA1861 // Avoid constant arrays as arguments
#pragma warning disable ASP0021

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
	public partial class InitialSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// Adds the constraints of the AppFSMMachineStates23 table. Its builder is typed by a
			/// MachineStateRow of eighteen add-column operations, and the lambdas below pick Id and
			/// FSMId from that row.
			/// </summary>
			internal void AddMachineStateKeys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineStateRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
			{
				// Id alone is the key, so each state row needs a distinct Id value.
				table.PrimaryKey(
							name: "PK_AppFSMMachineStates23",
							columns: x => x.Id);
				// With cascade, deleting a row from AppFSMMachines23 also deletes every state row
				// whose FSMId equals that row's Id. An FSMId with no matching machine is rejected
				// on insert.
				table.ForeignKey(
							name: "FK_AppFSMMachineStates23_AppFSMMachines23_FSMId",
							column: x => x.FSMId,
							principalTable: "AppFSMMachines23",
							principalColumn: "Id",
							onDelete: ReferentialAction.Cascade);

			}

			/// <summary>
			/// Builds three columns in positional order: a non-null uuid mapped from Guid, a
			/// non-null bigint mapped from long, and a nullable string stored as character
			/// varying(16384). PostgreSQL rejects a value longer than 16384 characters but accepts
			/// null. The result has the MachineTagRow shape that AddMachineTagKeys takes.
			/// </summary>
			internal global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> DefineStateColumns4(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table) => new(
						table.Column<System.Guid>(
							type: "uuid",
							nullable: false),
						table.Column<long>(
							type: "bigint",
							nullable: false),
						table.Column<string>(
							type: "character varying(16384)",
							maxLength: 16384,
							nullable: true));
			/// <summary>
			/// Adds the constraints of the AppFSMMachineTag23 link table, each row of which pairs a
			/// machine with a tag.
			/// </summary>
			internal void AddMachineTagKeys(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::MachineTagRow<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
			{
				// The composite key makes each (FSMId, TagId) pair unique. Machine M may carry
				// tags A and B as two rows, but inserting (M, A) a second time fails.
				table.PrimaryKey(
							name: "PK_AppFSMMachineTag23",
							columns: x => new
							{
								x.FSMId,
								x.TagId
							});
				// Deleting a tag from AppFSMBucketTags23 removes its link rows and leaves the
				// machines themselves in place.
				table.ForeignKey(
							name: "FK_AppFSMMachineTag23_AppFSMBucketTags23_TagId",
							column: x => x.TagId,
							principalTable: "AppFSMBucketTags23",
							principalColumn: "Id",
							onDelete: ReferentialAction.Cascade);
				// Deleting a machine removes all of its link rows through this second cascade,
				// while the tags stay.
				table.ForeignKey(
							name: "FK_AppFSMMachineTag23_AppFSMMachines23_FSMId",
							column: x => x.FSMId,
							principalTable: "AppFSMMachines23",
							principalColumn: "Id",
							onDelete: ReferentialAction.Cascade);
			}
		}
	}
}
