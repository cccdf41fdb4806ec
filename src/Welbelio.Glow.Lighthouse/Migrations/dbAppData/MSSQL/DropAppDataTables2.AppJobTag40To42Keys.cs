/*
 * Sets up the keys of three job-to-tag link tables, numbered 40 to 42, with one method per table
 * that receives the builder of the table being created. Each method gives its table a primary key
 * over the job and tag columns, plus two foreign keys into the job and tag-queue tables with the
 * same number, both cascading on delete. The methods share no state and can run in any order. Each
 * one expects the referenced tables to have an Id column when the operations run.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// The key spans both columns, so one job can carry many tags and one tag many jobs,
            /// while a repeated job-and-tag pair is rejected by the database.
            /// </summary>
            internal void ConfigureAppJobTag40Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The lambda picks the JobId and TagId column builders from the table's columns,
                // and their order here is the column order of the key.
                table.PrimaryKey("PK_AppJobTag40", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    x.JobId,
                    x.TagId));
                // Deleting a row in AppJobQueueTags40 removes every link row that points to it, so
                // no link outlives its tag.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobQueueTags40_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Likewise, deleting a job in AppJobs40 removes all of that job's link rows.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobs40_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same shape as the table 40 method, with every constraint name and referenced table
            /// switched to 41, so a change to one method usually belongs in all three.
            /// </summary>
            internal void ConfigureAppJobTag41Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag41", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    x.JobId,
                    x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag41_AppJobQueueTags41_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag41_AppJobs41_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs41",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same for 42; each link table refers only to the job and tag tables of its own
            /// number, never across numbers.
            /// </summary>
            internal void ConfigureAppJobTag42Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag42", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    x.JobId,
                    x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag42_AppJobQueueTags42_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag42_AppJobs42_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs42",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
