/*
 * Builds the PostgreSQL schema pieces for three numbered job-tag link tables (45, 46 and 47) in an
 * Entity Framework Core migration. One set of methods returns a three-column object of type uuid,
 * bigint and bounded nullable text. Another set takes a table builder typed on that object and
 * adds a composite primary key and two cascading foreign keys. Both sets are meant for EF Core's
 * CreateTable: its columns lambda yields the object, and its constraints lambda gets a
 * CreateTableBuilder whose lambdas pick JobId and TagId from that object.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using JobTagColumns = OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;
    using JobTagPrimaryKey = JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The primary key spans JobId and TagId together, so each job can link to a given tag
            /// at most once. Each column still repeats freely across rows.
            /// </summary>
            internal void AddJobTag45Constraints(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag45", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                // With Cascade, deleting a row in AppJobQueueTags45 deletes every link row here
                // that points to it. The JobId key below does the same for rows in AppJobs45.
                table.ForeignKey(
                    name: "FK_AppJobTag45_AppJobQueueTags45_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag45_AppJobs45_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs45",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Neither of the first two columns allows nulls, as both may feed the composite key.
            /// The text column accepts null and caps length at 16384 in both the PostgreSQL type
            /// and the EF metadata. Which property maps to which column is set by the JobTagColumns
            /// type.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsV1(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same key-and-cascade layout as version 45, but it names and targets the 46 tables.
            /// </summary>
            internal void AddJobTag46Constraints(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag46", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag46_AppJobQueueTags46_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag46_AppJobs46_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns a column set identical to DefineJobTagColumnsV1, with the same types,
            /// lengths and nullability.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsV2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same key-and-cascade layout as the earlier versions, pointing at AppJobQueueTags47
            /// and AppJobs47.
            /// </summary>
            internal void AddJobTag47Constraints(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag47", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag47_AppJobQueueTags47_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag47_AppJobs47_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
