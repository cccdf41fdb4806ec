/*
 * Declares three versions of one job-to-tag link table for SQLite migrations, numbered 22, 23 and
 * 24, plus the columns each version uses. The DefineJobTagColumns methods create the three columns
 * as a JobTagColumns triple. A caller creating the table passes that triple's builder to the
 * matching BuildJobTagTable method, which adds the keys. Each BuildJobTagTable method gives its
 * table a composite primary key on JobId and TagId. Each also adds two cascading foreign keys,
 * pointing at the jobs table and the queue-tags table that carry the same number.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using JobTagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagPrimaryKey = global::JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Only adds constraints to a table whose columns are already defined, so the builder
            /// must come from a CreateTable call whose columns lambda returned a JobTagColumns
            /// triple.
            /// </summary>
            internal void BuildJobTagTable22(CreateTableBuilder<JobTagColumns> table)
            {
                // The key is built from JobId and TagId in that order, so one job can hold many
                // tags and one tag many jobs, but any pair appears only once.
                table.PrimaryKey("PK_AppJobTag22", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                // With cascade, deleting a queue tag also deletes every link row that refers to it
                // through TagId. The jobs key below does the same for JobId.
                table.ForeignKey(
                    name: "FK_AppJobTag22_AppJobQueueTags22_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag22_AppJobs22_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds a non-null Guid column stored as TEXT, a non-null 64-bit integer column and a
            /// nullable string column capped at 16384 characters. SQLite itself does not enforce
            /// the cap on TEXT columns.
            /// </summary>
            internal JobTagColumns DefineJobTagColumns(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Adds the same key layout as version 22, aimed at the tables numbered 23.
            /// </summary>
            internal void BuildJobTagTable23(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag23", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag23_AppJobQueueTags23_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag23_AppJobs23_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Produces exactly the same three column definitions as DefineJobTagColumns.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsAlt(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Adds the same key layout again, aimed at the tables numbered 24, so each version's
            /// link rows depend only on the jobs and tags of that version.
            /// </summary>
            internal void BuildJobTagTable24(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag24", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag24_AppJobQueueTags24_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags24",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag24_AppJobs24_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs24",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
