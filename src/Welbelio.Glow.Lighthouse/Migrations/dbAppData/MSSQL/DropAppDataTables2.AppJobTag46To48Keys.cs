/*
 * Configures the keys of three job-tag link tables, numbered 46, 47 and 48, on table builders
 * whose columns are a triple of column builders. Each method gives its table a composite primary
 * key on JobId and TagId and two cascading foreign keys to the job and queue-tag tables with the
 * same number.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using JobTagColumns = global::OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using JobTagKeyColumns = global::JobTagKey<ColumnBuilder, ColumnBuilder>;

    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Only constraints are added here; the column triple passed in must already expose
            /// JobId and TagId.
            /// </summary>
            internal void BuildJobTag46Table(CreateTableBuilder<JobTagColumns> table)
            {
                // Key order is JobId then TagId, so a job appears at most once per tag.
                table.PrimaryKey("PK_AppJobTag46", x => new JobTagKeyColumns(x.JobId, x.TagId));
                // With cascade, deleting a tag row in AppJobQueueTags46 also deletes every link
                // row that points to it.
                table.ForeignKey(
                    name: "FK_AppJobTag46_AppJobQueueTags46_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs46 likewise removes its tag links, so no link row
                // outlives either side.
                table.ForeignKey(
                    name: "FK_AppJobTag46_AppJobs46_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as table 46; each constraint name and principal table carries the suffix
            /// 47, and a mismatched suffix would link tables across sets.
            /// </summary>
            internal void BuildJobTag47Table(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag47", x => new JobTagKeyColumns(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag47_AppJobQueueTags47_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag47_AppJobs47_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout again for suffix 48.
            /// </summary>
            internal void BuildJobTag48Table(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag48", x => new JobTagKeyColumns(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag48_AppJobQueueTags48_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // As with the other tables, this job-side cascade is the second foreign key; the
                // tag-side one comes first.
                table.ForeignKey(
                    name: "FK_AppJobTag48_AppJobs48_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
