/*
 * Supplies the column and key definitions for SQLite job-to-tag link tables in the
 * DropAppDataSchema migration. Each of the three define methods builds the same three columns in
 * the aliased triple: a non-null Guid stored as TEXT, a non-null long stored as INTEGER, and a
 * nullable string of at most 16384 characters stored as TEXT. The two key methods take a
 * CreateTableBuilder typed on that same triple, so they fit as the constraints step of a table
 * whose columns come from a define method. Each adds a composite primary key and two cascading
 * foreign keys for its numbered table set, 34 or 35.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse;
using JobTagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The column order here sets the triple's order. SQLite types by affinity, so the Guid
            /// is kept as text and maxLength is not enforced by the column type.
            /// </summary>
            internal JobTagColumns DefineJobTagColumns3(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void AddJobTagKeys34(CreateTableBuilder<JobTagColumns> table)
            {
                // The composite key on JobId and TagId allows each job-tag pair only once, so
                // inserting a duplicate pair fails.
                table.PrimaryKey("PK_AppJobTag34", x => new { x.JobId, x.TagId });
                // Cascade means deleting a tag row in AppJobQueueTags34 also removes every link
                // row pointing at it.
                table.ForeignKey(
                    name: "FK_AppJobTag34_AppJobQueueTags34_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs34 likewise removes its link rows.
                table.ForeignKey(
                    name: "FK_AppJobTag34_AppJobs34_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Identical to DefineJobTagColumns3; editing one alone gives the tables different
            /// shapes.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsAlt2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same layout as AddJobTagKeys34, with each constraint name and principal table
            /// switched to the 35 set.
            /// </summary>
            internal void AddJobTagKeys35(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag35", x => new { x.JobId, x.TagId });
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

            /// <summary>
            /// A third identical copy of the same three columns.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsLegacy(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }
        }
    }
}
