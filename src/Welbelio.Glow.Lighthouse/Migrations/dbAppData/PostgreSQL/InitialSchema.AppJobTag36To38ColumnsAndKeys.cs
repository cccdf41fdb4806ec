/*
 * Defines the PostgreSQL columns and keys for the AppJobTag36, AppJobTag37 and AppJobTag38 link
 * tables as EF Core migration operations. The column builders return a triple of non-null uuid,
 * non-null bigint and nullable varchar(16384) columns. A table-creation call's constraint step
 * then receives that triple as CreateTableBuilder<JobTagColumns> and passes it to the matching key
 * method.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using JobTagColumns = OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
	public partial class InitialSchema : Migration
	{
		private sealed partial class ColumnDefinitions
		{
			/// <summary>
			/// Adds the key set for AppJobTag36, and the 37 and 38 methods follow the same pattern
			/// with their own suffix. Each job and tag pair may appear only once, and both parts of
			/// the pair must exist in their parent tables.
			/// </summary>
			internal void AddJobTag36Keys(CreateTableBuilder<JobTagColumns> table)
			{
				// The primary key is composite, so the same JobId may appear with many TagIds, but
				// a repeated pair is rejected.
				table.PrimaryKey("PK_AppJobTag36", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
				// With NoAction, deleting a referenced tag fails while link rows point to it, but
				// changing its Id cascades into TagId. A null principalSchema leaves the
				// referenced table in the default schema.
				table.ForeignKey("FK_AppJobTag36_AppJobQueueTags36_TagId", x => x.TagId, "AppJobQueueTags36", "Id", principalSchema: (string) null, onDelete: ReferentialAction.NoAction, onUpdate: ReferentialAction.Cascade);
				table.ForeignKey("FK_AppJobTag36_AppJobs36_JobId", x => x.JobId, "AppJobs36", "Id", principalSchema: (string) null, onDelete: ReferentialAction.NoAction, onUpdate: ReferentialAction.Cascade);
			}
			/// <summary>
			/// Column order matters because the key methods reach the columns through the triple's
			/// members.
			/// </summary>
			internal JobTagColumns BuildJobTagColumns5(ColumnsBuilder table)
			{
				return new JobTagColumns(
					table.Column<Guid>(type: "uuid", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
			}
			/// <summary>
			/// Same as the 36 key set, but it targets the tables with suffix 37.
			/// </summary>
			internal void AddJobTag37Keys(CreateTableBuilder<JobTagColumns> table)
			{
				table.PrimaryKey("PK_AppJobTag37", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
				table.ForeignKey("FK_AppJobTag37_AppJobQueueTags37_TagId", x => x.TagId, "AppJobQueueTags37", "Id", principalSchema: (string) null, onDelete: ReferentialAction.NoAction, onUpdate: ReferentialAction.Cascade);
				table.ForeignKey("FK_AppJobTag37_AppJobs37_JobId", x => x.JobId, "AppJobs37", "Id", principalSchema: (string) null, onDelete: ReferentialAction.NoAction, onUpdate: ReferentialAction.Cascade);
			}
			/// <summary>
			/// Produces the same three column definitions as BuildJobTagColumns5.
			/// </summary>
			internal JobTagColumns BuildJobTagColumnsAlt3(ColumnsBuilder table)
			{
				return new JobTagColumns(
					table.Column<Guid>(type: "uuid", nullable: false),
					table.Column<long>(type: "bigint", nullable: false),
					table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
			}
			/// <summary>
			/// Same as the 36 key set, but it targets the tables with suffix 38.
			/// </summary>
			internal void AddJobTag38Keys(CreateTableBuilder<JobTagColumns> table)
			{
				table.PrimaryKey("PK_AppJobTag38", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
				table.ForeignKey("FK_AppJobTag38_AppJobQueueTags38_TagId", x => x.TagId, "AppJobQueueTags38", "Id", principalSchema: (string) null, onDelete: ReferentialAction.NoAction, onUpdate: ReferentialAction.Cascade);
				table.ForeignKey("FK_AppJobTag38_AppJobs38_JobId", x => x.JobId, "AppJobs38", "Id", principalSchema: (string) null, onDelete: ReferentialAction.NoAction, onUpdate: ReferentialAction.Cascade);
			}
		}
	}
}
