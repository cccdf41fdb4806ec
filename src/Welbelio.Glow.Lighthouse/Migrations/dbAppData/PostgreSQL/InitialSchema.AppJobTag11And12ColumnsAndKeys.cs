/*
 * Defines columns and constraints for the numbered job-tag tables of the initial PostgreSQL
 * schema, as part of the InitialSchema migration. Each BuildJobTagColumns method returns the same
 * three-column shape inside the JobTagColumns triple, and the matching AddJobTagKeys method then
 * adds constraints to the table being created. The key methods read the JobId and TagId members of
 * that triple, so they must receive a table built from one of these column builders.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobTagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagKeyColumns = global::JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Creates a non-null uuid column, a non-null bigint column and a nullable character
            /// varying column, and wraps their builders in a JobTagColumns triple for CreateTable.
            /// </summary>
            internal JobTagColumns BuildJobTagColumns1(ColumnsBuilder table)
            {
                // PostgreSQL rejects text longer than 16384 characters in the third column instead
                // of truncating it, while null is allowed.
                return new JobTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Finishes the set-11 job-tag table with a primary key and two foreign keys, each
            /// deleting on cascade.
            /// </summary>
            internal void AddJobTagKeys11(CreateTableBuilder<JobTagColumns> table)
            {
                // The composite key stops the same JobId and TagId pair from being stored twice.
                table.PrimaryKey("PK_AppJobTag11", x => new JobTagKeyColumns(x.JobId, x.TagId));
                // AppJobQueueTags11 must exist before this table is created, since the constraint
                // refers to it; deleting a tag there removes its rows here.
                table.ForeignKey(
                    name: "FK_AppJobTag11_AppJobQueueTags11_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs11 removes its tag rows here.
                table.ForeignKey(
                    name: "FK_AppJobTag11_AppJobs11_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same column shape as BuildJobTagColumns1, so both tables share one
            /// layout.
            /// </summary>
            internal JobTagColumns BuildJobTagColumns2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Applies the set-11 rules to set 12, pointing at AppJobQueueTags12 and AppJobs12.
            /// </summary>
            internal void AddJobTagKeys12(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag12", x => new JobTagKeyColumns(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag12_AppJobQueueTags12_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag12_AppJobs12_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same column shape once more, for a third table.
            /// </summary>
            internal JobTagColumns BuildJobTagColumns3(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }
        }
    }
}
