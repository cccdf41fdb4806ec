using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using JobTagColumns = OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>;

    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <summary>
        /// Shapes the key, foreign keys and columns shared by the three versioned job-tag tables.
        /// </summary>
        private sealed partial class ColumnDefinitions
        {
            internal void CreateAppJobTag40Table(CreateTableBuilder<JobTagColumns> table)
            {
                // The composite key allows each tag on a job only once, so a job holds at most one
                // value per tag.
                table.PrimaryKey("PK_AppJobTag40", x => new { x.JobId, x.TagId });
                // Cascade delete removes the link rows when their tag is deleted.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobQueueTags40_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The principal job and tag tables must exist before this table is created.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobs40_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// TagId is bigint so it matches the principal Id type the foreign key needs; the Guid
            /// uses an ascii case-insensitive collation.
            /// </summary>
            internal JobTagColumns BuildJobTagColumns3(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// MySQL constraint names must be unique per database, so each versioned table carries
            /// its own suffix.
            /// </summary>
            internal void CreateAppJobTag41Table(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag41", x => new { x.JobId, x.TagId });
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
            /// Same shape as BuildJobTagColumns3; keep the two in step so the tables stay
            /// identical.
            /// </summary>
            internal JobTagColumns BuildJobTagColumnsAlt2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void CreateAppJobTag42Table(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag42", x => new { x.JobId, x.TagId });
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
