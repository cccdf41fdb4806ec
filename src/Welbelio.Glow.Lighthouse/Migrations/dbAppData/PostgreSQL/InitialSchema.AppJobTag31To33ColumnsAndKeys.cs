/*
 * Sets up three job-to-tag link tables for the PostgreSQL schema, one each for the 31, 32 and 33
 * table sets. Each Create method receives EF Core's CreateTableBuilder, typed by the column
 * triple, and adds a composite primary key and two cascading foreign keys. One key points to the
 * matching jobs table and the other to the matching tags table. The two Build methods return the
 * same column shape: a required uuid, a required bigint and an optional string of up to 16384
 * characters.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Both foreign keys cascade, so deleting a row from AppJobs31 or AppJobQueueTags31
            /// also deletes its link rows here.
            /// </summary>
            internal void CreateJobTagTable31(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key over JobId and TagId lets each job carry a given tag only once, so
                // inserting a duplicate pair fails.
                table.PrimaryKey("PK_AppJobTag31", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag31_AppJobQueueTags31_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag31_AppJobs31_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The three column builders are passed to the triple by position as uuid, bigint, then
            /// string. The Create methods read the triple's JobId and TagId members, so reordering
            /// or retyping these arguments changes which columns the keys cover.
            /// </summary>
            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildJobTagColumns4(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// This mirrors CreateJobTagTable31 against the 32 tables. Every constraint name
            /// carries the table suffix so names stay distinct across the three sets.
            /// </summary>
            internal void CreateJobTagTable32(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag32", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag32_AppJobQueueTags32_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag32_AppJobs32_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This returns the same column shape as BuildJobTagColumns4, so any change made there
            /// must be repeated here to keep the tables alike.
            /// </summary>
            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> BuildJobTagColumnsAlt2(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// This is the third copy, bound to AppJobs33 and AppJobQueueTags33, with the same
            /// cascade on both keys.
            /// </summary>
            internal void CreateJobTagTable33(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag33", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag33_AppJobQueueTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag33_AppJobs33_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}

#pragma warning restore CA1814 // Prefer jagged arrays over multidimensional
