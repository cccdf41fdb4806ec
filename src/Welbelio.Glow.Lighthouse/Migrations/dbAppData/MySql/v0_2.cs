#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <summary>
        /// Builds the three job-to-tag link tables. Each table is numbered 31, 32 or 33, and each
        /// one points only at the job and tag tables with its own number.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            internal void CreateJobTagTable31(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The composite key allows at most one row per job and tag pair, so linking the
                // same pair twice fails. JobId leads the key, so lookups by job use this index,
                // but lookups by tag alone cannot.
                table.PrimaryKey("PK_AppJobTag31", x => new { x.JobId, x.TagId });
                // Restrict makes deleting a tag fail while link rows still reference it. Remove
                // the links first.
                table.ForeignKey(
                    name: "FK_AppJobTag31_AppJobQueueTags31_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                // Likewise, a job cannot be deleted while it still has tag links.
                table.ForeignKey(
                    name: "FK_AppJobTag31_AppJobs31_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }

            /// <summary>
            /// Column layout for a job-tag link table. The PrimaryKey and ForeignKey calls reach
            /// these columns through the returned object, so both must agree on it.
            /// </summary>
            internal global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildJobTagColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // A Guid is stored as its 36-character text form: 32 hex digits plus 4 hyphens.
                // With the ascii collation each character takes one byte, and comparison ignores
                // case.
                return new global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void CreateJobTagTable32(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Same rules as the table 31 key: one row per pair, with JobId leading.
                table.PrimaryKey("PK_AppJobTag32", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag32_AppJobQueueTags32_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                table.ForeignKey(
                    name: "FK_AppJobTag32_AppJobs32_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }

            /// <summary>
            /// Same column types and order as BuildJobTagColumns. A change made to one and not the
            /// other gives the tables different layouts.
            /// </summary>
            internal global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildJobTagColumnsAlt(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The third column may be null, so a link can exist without any creator text.
                return new global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void CreateJobTagTable33(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // Same rules as the table 31 key: one row per pair, with JobId leading.
                table.PrimaryKey("PK_AppJobTag33", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag33_AppJobQueueTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                table.ForeignKey(
                    name: "FK_AppJobTag33_AppJobs33_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }
        }
    }
}
