/*
 * Sets up the keys of three job-to-tag link tables, numbered 43, 44 and 45, while their
 * create-table operations are built. Each method takes a table builder with JobId and TagId
 * columns, adds a primary key over both, and adds two foreign keys that cascade deletes from the
 * jobs and tags tables with the same number. Those referenced tables must exist, or be created
 * earlier in the migration, when these constraints are applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        [Serializable]
        private sealed partial class AppJobTagTableBuilders
        {
            internal void BuildJobTag43Keys(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key lets a job carry a given tag only once, because a repeated
                // JobId and TagId pair is rejected.
                table.PrimaryKey("PK_AppJobTag43", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // Deleting a tag row removes every link row that points at it, so no link outlives
                // its tag.
                table.ForeignKey(
                    name: "FK_AppJobTag43_AppJobQueueTags43_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job removes all of its tag links in the same way.
                table.ForeignKey(
                    name: "FK_AppJobTag43_AppJobs43_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This has the same shape as the 43 method and only the numeric suffix changes, which
            /// must match the table being created.
            /// </summary>
            internal void BuildJobTag44Keys(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag44", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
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

            internal void BuildJobTag45Keys(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag45", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag45_AppJobQueueTags45_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Removing a job from AppJobs45 also clears its rows here.
                table.ForeignKey(
                    name: "FK_AppJobTag45_AppJobs45_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
