/*
 * Describes the column layout and primary keys for two PostgreSQL job queue tables in the initial
 * schema migration. One method builds a ten-column tuple from a ColumnsBuilder. The other two take
 * a CreateTableBuilder typed on that tuple and add a primary key named PK_AppJobQueues40 or
 * PK_AppJobQueues41, so one column shape serves both tables.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using JobQueueColumns = global::ColumnBuilderTuple<
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
	Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;


#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
	public partial class InitialSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			internal void CreateJobQueueTable(CreateTableBuilder<JobQueueColumns> table)
			{
				// The key name becomes the constraint name in the database, and each table gets
				// its own, so this method and ApplyJobQueueKey are not interchangeable.
				table.PrimaryKey("PK_AppJobQueues40", x => x.Id);
			}

			/// <summary>
			/// The returned tuple is the type that CreateTableBuilder carries into the key methods,
			/// so their x.Id lambdas read from it.
			/// </summary>
			internal JobQueueColumns DefineJobQueueColumns5(ColumnsBuilder table)
			{
				// Identity by default lets PostgreSQL generate the bigint while still accepting an
				// explicit value on insert. Only that column, the integer and the two booleans are
				// non-nullable. The maxLength values become varchar limits, and the two text
				// columns have no limit.
				return new JobQueueColumns(
					table.Column<long>(type: "bigint", nullable: false)
						.Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
					table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
					table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
					table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
					table.Column<long>(type: "bigint", nullable: true),
					table.Column<string>(type: "text", nullable: true),
					table.Column<string>(type: "text", nullable: true),
					table.Column<int>(type: "integer", nullable: false),
					table.Column<bool>(type: "boolean", nullable: false),
					table.Column<bool>(type: "boolean", nullable: false));
			}

			internal void ApplyJobQueueKey(CreateTableBuilder<JobQueueColumns> table)
			{
				table.PrimaryKey("PK_AppJobQueues41", x => x.Id);
			}
		}
	}
}
