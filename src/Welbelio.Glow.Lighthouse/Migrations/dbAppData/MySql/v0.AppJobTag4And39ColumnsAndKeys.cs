using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the job id, tag id and value columns. The first two must keep the same types
            /// as the Id columns of the job and tag tables, because MySQL rejects a foreign key
            /// between mismatched types.
            /// </summary>
            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildJobTag39Columns(ColumnsBuilder table)
            {
                // A Guid is stored as its 36-character hyphenated text, and the ascii collation
                // keeps it to one byte per character in the key. The value may be null.
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void CreateJobTag39Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key allows one row per job and tag pair, so a duplicate pair fails. With
                // JobId first, its index also serves lookups by job alone.
                table.PrimaryKey("PK_AppJobTag39", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // Deleting a tag or a job also deletes its links. Both referenced tables must
                // exist before this table is created.
                table.ForeignKey(
                    name: "FK_AppJobTag39_AppJobQueueTags39_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag39_AppJobs39_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This has the same shape as the other tag-link column sets.
            /// </summary>
            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildJobTagColumns2(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// The same key and cascade rules apply here, against the set 4 job and tag tables.
            /// </summary>
            internal void CreateJobTag4Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag4", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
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

            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildJobTag4Columns(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }
        }
    }
}
