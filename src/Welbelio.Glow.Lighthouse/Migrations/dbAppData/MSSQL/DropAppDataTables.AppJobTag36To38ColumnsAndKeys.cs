/*
 * Defines the columns and constraints for the job-to-tag link tables AppJobTag36, AppJobTag37 and
 * AppJobTag38 in this SQL Server migration. A Create…Columns method builds three column operations
 * and wraps them in one object. The matching Add…Constraints method reads JobId and TagId back
 * from that object to declare the keys. The columns must be built first, because the constraint
 * lambdas select properties of the object they return.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddTag36Constraints(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key (JobId, TagId) allows each job–tag pair only once. Both of its
                // columns come from the non-nullable columns, as a SQL Server primary key
                // requires.
                table.PrimaryKey("PK_AppJobTag36", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // With cascade delete, removing a row from AppJobQueueTags36 also deletes every
                // AppJobTag36 row that points to it. The principal table must already exist when
                // this table is created.
                table.ForeignKey(
                    name: "FK_AppJobTag36_AppJobQueueTags36_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The same cascade applies to jobs: deleting a job from AppJobs36 removes its tag
                // links.
                table.ForeignKey(
                    name: "FK_AppJobTag36_AppJobs36_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateTag36Columns(ColumnsBuilder table)
            {
                // Builds a uniqueidentifier, a bigint and a nullable nvarchar(max) column, in that
                // order. The constructor's argument order decides which of these becomes JobId and
                // TagId.
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddTag37Constraints(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Follows the same pattern as table 36, but the key and both foreign keys point at
                // the 37 tables.
                table.PrimaryKey("PK_AppJobTag37", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag37_AppJobQueueTags37_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag37_AppJobs37_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Matches CreateTag36Columns, so tables 36 and 37 share one column layout.
            /// </summary>
            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateTag37Columns(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddTag38Constraints(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The 38 table gets the same composite key and cascading links, aimed at
                // AppJobQueueTags38 and AppJobs38.
                table.PrimaryKey("PK_AppJobTag38", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag38_AppJobQueueTags38_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs38 cascades to its rows here.
                table.ForeignKey(
                    name: "FK_AppJobTag38_AppJobs38_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
