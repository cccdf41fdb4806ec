/*
 * Adds the key and foreign-key constraints for three job-to-tag link tables, numbered 34, 35 and
 * 36. Each method takes a table builder whose columns are already typed through
 * OperationBuilderTriple. Every table gets a composite primary key on JobId and TagId and two
 * cascading foreign keys, one to the tag table and one to the jobs table with the same suffix. The
 * three methods differ only in that numeric suffix.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            internal void CreateAppJobTag34(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key lets a given job carry a given tag at most once: a row with
                // JobId 7 and TagId 3 can exist only once.
                table.PrimaryKey("PK_AppJobTag34", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // With cascade, deleting a tag row in AppJobQueueTags34 also removes every link
                // row that points at it. That table must already exist when this constraint is
                // created.
                table.ForeignKey(
                    name: "FK_AppJobTag34_AppJobQueueTags34_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs34 likewise removes its tag links, so neither side
                // leaves orphaned link rows.
                table.ForeignKey(
                    name: "FK_AppJobTag34_AppJobs34_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal void CreateAppJobTag35(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Same composite key as table 34, applied to the suffix 35 set.
                table.PrimaryKey("PK_AppJobTag35", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag35_AppJobQueueTags35_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag35_AppJobs35_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal void CreateAppJobTag36(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag36", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // Principal tables must carry the same suffix 36 as the link table, so each set of
                // tables stays self-contained.
                table.ForeignKey(
                    name: "FK_AppJobTag36_AppJobQueueTags36_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The job-side cascade here mirrors the one on the tag side above.
                table.ForeignKey(
                    name: "FK_AppJobTag36_AppJobs36_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
