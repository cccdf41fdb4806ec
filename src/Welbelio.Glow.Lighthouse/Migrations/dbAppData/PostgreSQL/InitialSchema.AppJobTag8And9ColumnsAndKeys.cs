/*
 * Defines the columns and keys of two PostgreSQL tables, AppJobTag8 and AppJobTag9, for the
 * InitialSchema migration. Each Columns method returns the three column builders as one typed
 * object. The matching Keys method receives a CreateTableBuilder typed on that same object, so its
 * key lambdas can reach the JobId and TagId columns. The two table pairs differ only in their
 * numeric suffix, so a change to one set of columns or keys is normally copied to the other.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperationBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds three columns: a required uuid, a required bigint and an optional text column
            /// of up to 16384 characters, with the length held both in the store type and in
            /// maxLength.
            /// </summary>
            internal OperationBuilderTriple<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder> BuildJobTag8Columns(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder>(
                    table.Column<Guid>(
                        type: "uuid",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<string>(
                        type: "character varying(16384)",
                        maxLength: 16384,
                        nullable: true));
            }

            /// <summary>
            /// Takes the table builder created from BuildJobTag8Columns, so x below is the triple
            /// built there.
            /// </summary>
            internal void BuildJobTag8Keys(CreateTableBuilder<OperationBuilderTriple<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder>> table)
            {
                // The composite key lets each job and tag pair appear only once in AppJobTag8.
                table.PrimaryKey("PK_AppJobTag8", x => new JobTagKey<ColumnOperationBuilder, ColumnOperationBuilder>(x.JobId, x.TagId));
                // Deleting a row in AppJobQueueTags8 also deletes every AppJobTag8 row whose TagId
                // refers to it.
                table.ForeignKey(
                    name: "FK_AppJobTag8_AppJobQueueTags8_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs8 likewise removes its tag rows, so no link outlives
                // either side.
                table.ForeignKey(
                    name: "FK_AppJobTag8_AppJobs8_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same column shapes as BuildJobTag8Columns, for the table with suffix 9.
            /// </summary>
            internal OperationBuilderTriple<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder> BuildJobTag9Columns(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder>(
                    table.Column<Guid>(
                        type: "uuid",
                        nullable: false),
                    table.Column<long>(
                        type: "bigint",
                        nullable: false),
                    table.Column<string>(
                        type: "character varying(16384)",
                        maxLength: 16384,
                        nullable: true));
            }

            /// <summary>
            /// Same key layout as BuildJobTag8Keys, but it targets AppJobTag9 and the principal
            /// tables with suffix 9.
            /// </summary>
            internal void BuildJobTag9Keys(CreateTableBuilder<OperationBuilderTriple<ColumnOperationBuilder, ColumnOperationBuilder, ColumnOperationBuilder>> table)
            {
                // Composite primary key on JobId and TagId, so each job and tag pair appears only
                // once in AppJobTag9.
                table.PrimaryKey("PK_AppJobTag9", x => new JobTagKey<ColumnOperationBuilder, ColumnOperationBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag9_AppJobQueueTags9_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Cascade from AppJobs9 deletes a job's AppJobTag9 rows together with the job.
                table.ForeignKey(
                    name: "FK_AppJobTag9_AppJobs9_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
