/*
 * Supplies column definitions and key constraints for two SQLite tables in a migration. One method
 * declares the four columns of a queue tag table and returns them as one builder object. Separate
 * methods add a primary key and a queue foreign key to each table, reading the Id and QueueId
 * columns from that builder.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

/// <inheritdoc />
public partial class DropAppDataSchema : Migration
{
	private sealed partial class ColumnDefinitions
	{
		internal void BuildAppJobsTable20(CreateTableBuilder<OperationBuilderTuple4<
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
			ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
		{
			table.PrimaryKey("PK_AppJobs49", x => x.Id);
			// Deleting a queue row cascades to its jobs, while a change to the queue's Id is not
			// propagated.
			table.ForeignKey("FK_AppJobs49_AppJobQueues49_QueueId", x => x.QueueId, "AppJobQueues49", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
		}

		internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateAppJobQueueColumns(ColumnsBuilder table)
		{
			// The Sqlite:Autoincrement annotation makes SQLite assign increasing Id values on
			// insert.
			ColumnBuilder id = table.Column<long>(type: "INTEGER", nullable: false).Annotation("Sqlite:Autoincrement", value: true);
			ColumnBuilder queueId = table.Column<long>(type: "INTEGER", nullable: false);
			// Key and value may be null, and each is declared with a maximum length of 16384.
			ColumnBuilder key = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
			ColumnBuilder value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
			// The column order here, id, queueId, key, value, is the order the wrapper receives
			// them in.
			return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(id, queueId, key, value);
		}

		internal void BuildAppJobQueueTagsTable20(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
		{
			table.PrimaryKey("PK_AppJobQueueTags5", x => x.Id);
			// As with jobs, removing a queue in AppJobQueues5 deletes its tags by cascade.
			table.ForeignKey("FK_AppJobQueueTags5_AppJobQueues5_QueueId", x => x.QueueId, "AppJobQueues5", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
		}
	}
}
