using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using JobTagColumns = global::OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using JobTagPrimaryKey = global::JobTagKey<AddColumnBuilder, AddColumnBuilder>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The third column is optional text and may be null.
            /// </summary>
            internal JobTagColumns DefineAppJobTag3Columns(ColumnsBuilder table)
            {
                // Guids are stored as 36-character text, the hyphenated 8-4-4-4-12 form; the ASCII
                // collation keeps that at one byte per character.
                return new JobTagColumns(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddAppJobTag3Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // The key is the id pair, so a job carries a given tag at most once and a repeated
                // pair is rejected.
                table.PrimaryKey("PK_AppJobTag3", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                // Deleting a tag also deletes its links. The referenced table must already exist
                // when this table is created.
                table.ForeignKey(
                    name: "FK_AppJobTag3_AppJobQueueTags3_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags3",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job likewise removes its tag links, so no link outlives its job.
                table.ForeignKey(
                    name: "FK_AppJobTag3_AppJobs3_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs3",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This builds the same three columns as DefineAppJobTag3Columns, so tables built from
            /// either share one layout.
            /// </summary>
            internal JobTagColumns DefineAppJobTagColumnSet(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// This has the same shape as AddAppJobTag3Keys but points at the tables ending in 30.
            /// Its foreign key names differ because MySQL requires them to be unique within a
            /// schema.
            /// </summary>
            internal void AddAppJobTag30Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag30", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag30_AppJobQueueTags30_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags30",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag30_AppJobs30_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs30",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            internal JobTagColumns DefineAppJobTagColumnSetB(ColumnsBuilder table)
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
