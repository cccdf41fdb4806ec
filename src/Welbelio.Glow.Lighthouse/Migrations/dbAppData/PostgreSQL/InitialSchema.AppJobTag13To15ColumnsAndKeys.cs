/*
 * Defines the columns and keys for the link tables AppJobTag13, AppJobTag14 and AppJobTag15 inside
 * the PostgreSQL initial-schema migration. Each table gets a uuid column, a bigint column and an
 * optional text column of up to 16384 characters. The Build methods return these column builders
 * as one triple, and EF Core's CreateTable passes that same triple to the matching Create method.
 * There, lambdas pick JobId and TagId from it to form a composite primary key and two cascading
 * foreign keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using AppJobTagColumns = global::OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using AppJobTagKey = global::JobTagKey<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Constraint callback for AppJobTag13; the table builder carries the triple from the
            /// columns step, so x names that triple's JobId and TagId.
            /// </summary>
            internal void CreateAppJobTag13Table(CreateTableBuilder<AppJobTagColumns> table)
            {
                // The composite key on (JobId, TagId) lets each job and tag pair appear at most
                // once.
                table.PrimaryKey("PK_AppJobTag13", x => new AppJobTagKey(x.JobId, x.TagId));
                // With Cascade, deleting a row in AppJobQueueTags13 also deletes every AppJobTag13
                // row whose TagId points to it; the JobId key below does the same for AppJobs13.
                table.ForeignKey(
                    name: "FK_AppJobTag13_AppJobQueueTags13_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag13_AppJobs13_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs13",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Columns step for AppJobTag13; the triple it returns is what the constraint lambdas
            /// in CreateAppJobTag13Table read.
            /// </summary>
            internal AppJobTagColumns BuildAppJobTag13Columns(ColumnsBuilder table)
            {
                // The uuid and bigint columns are required, so the key columns never hold null;
                // the text column may be null, and its maxLength of 16384 matches the length in
                // its store type.
                return new AppJobTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same constraint pattern as for table 13, aimed at AppJobQueueTags14 and AppJobs14.
            /// </summary>
            internal void CreateAppJobTag14Table(CreateTableBuilder<AppJobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag14", x => new AppJobTagKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag14_AppJobQueueTags14_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag14_AppJobs14_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same three column types as table 13, so the constraint lambdas can pick
            /// JobId and TagId in the same way.
            /// </summary>
            internal AppJobTagColumns BuildAppJobTag14Columns(ColumnsBuilder table)
            {
                return new AppJobTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same constraint pattern again, aimed at AppJobQueueTags15 and AppJobs15.
            /// </summary>
            internal void CreateAppJobTag15Table(CreateTableBuilder<AppJobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag15", x => new AppJobTagKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag15_AppJobQueueTags15_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag15_AppJobs15_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
