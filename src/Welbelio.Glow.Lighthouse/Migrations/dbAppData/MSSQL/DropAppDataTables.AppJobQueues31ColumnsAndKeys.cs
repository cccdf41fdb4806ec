/*
 * Supplies column and primary-key definitions for a SQL Server job-queue table, in the shapes that
 * EF Core's CreateTable expects. The two column methods return the same ten column builders, in
 * the same order, packed into one ColumnBuilderTuple that is aliased as JobQueueColumns. The key
 * method takes a table builder typed on that tuple and sets the key through its Id member. The
 * alias gives all three methods one concrete columns type, so the key lambda can reach the
 * builders.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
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

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
	public partial class DropAppDataTables : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// Builds ten columns in a fixed order: an identity bigint, two nullable nvarchar(1024)
			/// strings, a nullable nvarchar(max), a nullable bigint, another nvarchar(max), a
			/// nullable nvarchar(450), a non-null int and two non-null bits.
			/// </summary>
			internal JobQueueColumns DefineColumns14(ColumnsBuilder table)
			{
				// Argument order fixes each builder's slot in the tuple, so swapping two arguments
				// of the same type would still compile but would attach the wrong definition to
				// that slot.
				return new JobQueueColumns(
					table.Column<long>(type: "bigint", nullable: false)
						.Annotation("SqlServer:Identity", "1, 1"),
					table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
					table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
					table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
					table.Column<long>(type: "bigint", nullable: true),
					table.Column<string>(type: "nvarchar(max)", nullable: true),
					table.Column<string>(type: "nvarchar(450)", nullable: true),
					table.Column<int>(type: "int", nullable: false),
					table.Column<bool>(type: "bit", nullable: false),
					table.Column<bool>(type: "bit", nullable: false));
			}

			internal void DefinePrimaryKey4(CreateTableBuilder<JobQueueColumns> table)
			{
				// The constraint name is given explicitly rather than left to naming conventions,
				// and the lambda must select from the same tuple that a column method returned.
				table.PrimaryKey("PK_AppJobQueues31", x => x.Id);
			}

			/// <summary>
			/// Repeats DefineColumns14 column for column; each builder is made from the
			/// ColumnsBuilder passed in, so each table needs its own call.
			/// </summary>
			internal JobQueueColumns DefineColumnsCopy2(ColumnsBuilder table)
			{
				// The identity value "1, 1" is seed 1 with increment 1, so the first inserted row
				// gets key 1 and the next gets 2.
				return new JobQueueColumns(
					table.Column<long>(type: "bigint", nullable: false)
						.Annotation("SqlServer:Identity", "1, 1"),
					table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
					table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
					table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
					table.Column<long>(type: "bigint", nullable: true),
					table.Column<string>(type: "nvarchar(max)", nullable: true),
					table.Column<string>(type: "nvarchar(450)", nullable: true),
					table.Column<int>(type: "int", nullable: false),
					table.Column<bool>(type: "bit", nullable: false),
					table.Column<bool>(type: "bit", nullable: false));
			}
		}
	}
}
