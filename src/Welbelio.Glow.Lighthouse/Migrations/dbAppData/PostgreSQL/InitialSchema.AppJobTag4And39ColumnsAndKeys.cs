/*
 * Defines the column sets and keys for the PostgreSQL job-to-tag link tables suffixed 4 and 39, as
 * part of the initial schema migration. Each Define method builds a triple of column builders, and
 * the constraint methods then work on a table builder typed over that same triple. That shared
 * type lets the key lambdas read the job and tag columns from it. So the columns must be defined
 * and the table created before the constraints are added.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds one required uuid column, one required bigint column and one optional text
            /// column of at most 16384 characters, returned together so the table builder can type
            /// over them.
            /// </summary>
            internal OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineJobTagColumnsFirst2(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Adds the composite key and both cascading foreign keys to the table suffixed 39,
            /// reading JobId and TagId from the column triple.
            /// </summary>
            internal void AddJobTag39Constraints(CreateTableBuilder<OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // A composite key over JobId and TagId allows each job-tag pair only once, while
                // one job can still carry many tags.
                table.PrimaryKey("PK_AppJobTag39", x => new JobTagKey<AddColumnBuilder, AddColumnBuilder>(x.JobId, x.TagId));
                // With cascade, deleting a tag in AppJobQueueTags39 also removes its link rows
                // here.
                table.ForeignKey(
                    name: "FK_AppJobTag39_AppJobQueueTags39_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs39 likewise removes every tag link for that job.
                table.ForeignKey(
                    name: "FK_AppJobTag39_AppJobs39_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Yields the same three column shapes as DefineJobTagColumnsFirst2.
            /// </summary>
            internal OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineJobTagColumnsSecond2(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Mirrors AddJobTag39Constraints for the suffix 4 tables, with names and principal
            /// tables switched to suffix 4.
            /// </summary>
            internal void AddJobTag4Constraints(CreateTableBuilder<OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag4", x => new JobTagKey<AddColumnBuilder, AddColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag4_AppJobQueueTags4_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag4_AppJobs4_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Yields the same column shapes again, for another table built over this triple type.
            /// </summary>
            internal OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineJobTagColumnsThird2(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }
        }
    }
}
