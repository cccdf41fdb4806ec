/*
 * Supplies the column sets and key constraints for three SQL Server job-to-tag link tables,
 * numbered 40, 41 and 42, in the DropAppDataTables migration. A column-set method returns a
 * JobTagColumns triple of column builders. The matching keys method receives a CreateTableBuilder
 * typed on that triple, so its JobId and TagId selectors address those columns. Each keys method
 * adds a composite primary key and two cascading foreign keys to the job and tag tables with the
 * same number.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using JobTagColumns = OperationBuilderTriple<ColumnOperation, ColumnOperation, ColumnOperation>;
    using JobTagPrimaryKey = JobTagKey<ColumnOperation, ColumnOperation>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The AppJobQueueTags40 and AppJobs40 tables must exist when these constraints are
            /// applied, because both foreign keys reference their Id columns.
            /// </summary>
            internal void AddAppJobTag40Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // With the composite key on JobId and TagId, a job can carry a given tag only
                // once, and a second row with the same pair is rejected.
                table.PrimaryKey("PK_AppJobTag40", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                // Cascade means deleting a tag in AppJobQueueTags40 also deletes every link row
                // that points at it, and the job key below does the same for AppJobs40.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobQueueTags40_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobs40_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds a non-null uniqueidentifier column, a non-null bigint column and a nullable
            /// nvarchar(max) column, in that order. The triple keeps them together so the keys
            /// method can select them by property.
            /// </summary>
            internal JobTagColumns AddJobTagColumnsSet1(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same layout as the table-40 keys, except that every constraint name and referenced
            /// table carries the number 41.
            /// </summary>
            internal void AddAppJobTag41Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag41", x => new JobTagPrimaryKey(x.JobId, x.TagId));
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
            /// Produces the same three columns as AddJobTagColumnsSet1.
            /// </summary>
            internal JobTagColumns AddJobTagColumnsSet2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same layout again, this time with the number 42.
            /// </summary>
            internal void AddAppJobTag42Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag42", x => new JobTagPrimaryKey(x.JobId, x.TagId));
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
