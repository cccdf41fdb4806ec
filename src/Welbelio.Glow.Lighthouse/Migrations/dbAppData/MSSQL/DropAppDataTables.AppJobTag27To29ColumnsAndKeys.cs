/*
 * Supplies the column and key definitions that this migration's table creation uses for three link
 * tables joining jobs to queue tags, in versions numbered 27, 28 and 29. Each columns method
 * returns a triple of column builders, and the matching keys method reads its JobId and TagId
 * members back through the typed table builder. The two therefore work as the columns and
 * constraints callbacks of one EF Core CreateTable call. The 27 and 28 versions match except for
 * the table names they point at.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using JobTagColumns = OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using System;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Runs as the constraints callback after the columns callback has built the triple, so
            /// x refers to the columns created for AppJobTag27.
            /// </summary>
            internal void ConfigureJobTag27Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // The composite key on job and tag lets each job carry a given tag at most once in
                // this table.
                table.PrimaryKey("PK_AppJobTag27", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                // With cascade, deleting a row from AppJobQueueTags27 also deletes every link row
                // that uses that tag.
                table.ForeignKey(
                    name: "FK_AppJobTag27_AppJobQueueTags27_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job from AppJobs27 likewise removes all of its tag links, so neither
                // parent delete fails because of link rows.
                table.ForeignKey(
                    name: "FK_AppJobTag27_AppJobs27_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three SQL Server columns in the order GUID, bigint, string. Only the string
            /// column accepts NULL.
            /// </summary>
            internal JobTagColumns CreateJobTag27Columns(ColumnsBuilder table)
            {
                // The triple's position order must match what JobId and TagId resolve to, because
                // the keys methods reach the columns only through those members.
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same key layout as version 27, aimed at the AppJobQueueTags28 and AppJobs28 tables.
            /// </summary>
            internal void ConfigureJobTag28Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag28", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobQueueTags28_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobs28_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Produces the same three column shapes as the version 27 method.
            /// </summary>
            internal JobTagColumns CreateJobTag28Columns(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Version 29 key setup, pointing its cascading foreign keys at AppJobQueueTags29 and
            /// AppJobs29.
            /// </summary>
            internal void ConfigureJobTag29Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag29", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag29_AppJobQueueTags29_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag29_AppJobs29_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
