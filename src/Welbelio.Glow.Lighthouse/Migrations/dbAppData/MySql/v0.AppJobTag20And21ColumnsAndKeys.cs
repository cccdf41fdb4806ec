using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobTagColumns = global::OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal JobTagColumns DefineJobTagColumns2(ColumnsBuilder table)
            {
                // char(36) fits a Guid in hyphenated text form: 32 hex digits plus 4 hyphens. The
                // ascii collation keeps that column single-byte per character, while only the
                // optional TEXT value, capped at 16384, uses utf8mb4.
                return new JobTagColumns(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddJobTagKeys20(CreateTableBuilder<JobTagColumns> table)
            {
                // The key spans both ids, so each job-tag pair appears at most once and inserting
                // a duplicate pair fails.
                table.PrimaryKey("PK_AppJobTag20", x => new { JobId = x.JobId, TagId = x.TagId });
                // Deleting a row from AppJobQueueTags20 also removes every link row that points at
                // it.
                table.ForeignKey(
                    name: "FK_AppJobTag20_AppJobQueueTags20_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job from AppJobs20 also removes its link rows, so no link outlives
                // either side.
                table.ForeignKey(
                    name: "FK_AppJobTag20_AppJobs20_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same column set as DefineJobTagColumns2; an edit to one is not carried over to the
            /// others.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsV2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// Mirrors AddJobTagKeys20, but the table and constraint names use suffix 21.
            /// </summary>
            internal void AddJobTagKeys21(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag21", x => new { JobId = x.JobId, TagId = x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag21_AppJobQueueTags21_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag21_AppJobs21_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal JobTagColumns DefineJobTagColumnsV3(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }
        }
    }
}
