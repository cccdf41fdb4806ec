/*
 * Supplies EF Core migration helpers for SQLite tables: one method declares four columns and
 * returns them in a typed holder, and two methods add a primary key on Id and a cascading foreign
 * key on QueueId through a CreateTableBuilder over such holders. A CreateTableBuilder is what EF
 * Core passes to a CreateTable constraints callback, so the key methods run after the columns are
 * built.
 */
#pragma warning disable IDE0003

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
	/// <summary>
	/// Represents the version 0 of the database schema.
	/// </summary>
	public partial class DropAppDataSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			internal void ConfigureAppJobsKeys(CreateTableBuilder<OperationBuilderTuple4<
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
				ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
			{
				// The lambda picks the Id column builder out of the thirty-column holder, so the
				// key covers that one column.
				table.PrimaryKey("PK_AppJobs19", x => x.Id);
				// With Cascade, deleting a row in AppJobQueues19 also deletes its rows here, and
				// each QueueId must match an existing queue Id.
				table.ForeignKey(
					name: "FK_AppJobs19_AppJobQueues19_QueueId",
					column: x => x.QueueId,
					principalTable: "AppJobQueues19",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			}

			internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineAppJobsColumns2(ColumnsBuilder table)
			{
				// The Sqlite:Autoincrement annotation has the database generate this value, so
				// inserts can leave it out.
				var id = table.Column<long>(type: "INTEGER", nullable: false)
					.Annotation("Sqlite:Autoincrement", true);
				var queueId = table.Column<long>(type: "INTEGER", nullable: false);
				// SQLite does not enforce maxLength on TEXT, so 16384 is kept only in the model
				// metadata.
				var firstText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
				var secondText = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
				return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, queueId, firstText, secondText);
			}

			internal void ConfigureAppJobQueueTagsKeys(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
			{
				table.PrimaryKey("PK_AppJobQueueTags2", x => x.Id);
				// Deleting a queue in AppJobQueues2 also removes its tag rows.
				table.ForeignKey(
					name: "FK_AppJobQueueTags2_AppJobQueues2_QueueId",
					column: x => x.QueueId,
					principalTable: "AppJobQueues2",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			}
		}
	}
}
