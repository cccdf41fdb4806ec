/*
 * Defines the columns and keys of the two tag-link tables, AppJobTag43 and AppJobTag44, used while
 * the initial PostgreSQL schema is created. Each Build method returns the three column builders as
 * a JobTagColumns value. The matching Create method then receives that same type through
 * CreateTableBuilder and refers to its JobId and TagId members to declare the composite primary
 * key and the two foreign keys.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobTagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagKeyColumns = global::JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
	/// <inheritdoc />
	public partial class InitialSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// Builds three non-generated columns: a required uuid, a required bigint, and an
			/// optional string capped at 16384 characters, with the cap set both in the SQL type
			/// and in maxLength.
			/// </summary>
			internal JobTagColumns BuildJobTag43Columns(ColumnsBuilder table)
			{
				return new JobTagColumns(
					table.Column<Guid>(type: "uuid", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
			}

			/// <summary>
			/// The lambdas read members of the JobTagColumns value, so this must be paired with the
			/// table whose columns came from BuildJobTag43Columns.
			/// </summary>
			internal void CreateJobTag43Table(CreateTableBuilder<JobTagColumns> table)
			{
				// The composite key allows each job and tag pair only once in the table.
				table.PrimaryKey("PK_AppJobTag43", x => new JobTagKeyColumns(x.JobId, x.TagId));
				// With cascade on both foreign keys, deleting a tag in AppJobQueueTags43 or a job
				// in AppJobs43 removes its link rows.
				table.ForeignKey(
					name: "FK_AppJobTag43_AppJobQueueTags43_TagId",
					column: x => x.TagId,
					principalTable: "AppJobQueueTags43",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
				table.ForeignKey(
					name: "FK_AppJobTag43_AppJobs43_JobId",
					column: x => x.JobId,
					principalTable: "AppJobs43",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			}

			internal JobTagColumns BuildJobTag44Columns(ColumnsBuilder table)
			{
				return new JobTagColumns(
					table.Column<Guid>(type: "uuid", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
			}

			/// <summary>
			/// Mirrors CreateJobTag43Table but points at the 44 tables, so changes to one usually
			/// belong in both.
			/// </summary>
			internal void CreateJobTag44Table(CreateTableBuilder<JobTagColumns> table)
			{
				table.PrimaryKey("PK_AppJobTag44", x => new JobTagKeyColumns(x.JobId, x.TagId));
				table.ForeignKey(
					name: "FK_AppJobTag44_AppJobQueueTags44_TagId",
					column: x => x.TagId,
					principalTable: "AppJobQueueTags44",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
				table.ForeignKey(
					name: "FK_AppJobTag44_AppJobs44_JobId",
					column: x => x.JobId,
					principalTable: "AppJobs44",
					principalColumn: "Id",
					onDelete: ReferentialAction.Cascade);
			}

			/// <summary>
			/// Returns the same column shape as BuildJobTag43Columns and BuildJobTag44Columns.
			/// </summary>
			internal JobTagColumns BuildJobTagColumnsAlt4(ColumnsBuilder table)
			{
				return new JobTagColumns(
					table.Column<Guid>(type: "uuid", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
			}
		}
	}
}
