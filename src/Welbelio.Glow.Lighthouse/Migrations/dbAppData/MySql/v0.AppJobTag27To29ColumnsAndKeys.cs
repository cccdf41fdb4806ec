#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets the key and both foreign keys for AppJobTag27. The table must come from
            /// BuildAppJobTag27Columns, because JobId and TagId are read from its columns.
            /// </summary>
            internal void ConfigureAppJobTag27Keys(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The composite key allows each job-tag pair only once, so inserting a duplicate
                // pair fails. JobId comes first, so the key index also serves lookups by job
                // alone. Later migrations refer to these constraints by name.
                table.PrimaryKey("PK_AppJobTag27", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                // Deleting a tag removes its link rows. Together with the job cascade below, a
                // link row is removed when either side is deleted.
                table.ForeignKey(
                    name: "FK_AppJobTag27_AppJobQueueTags27_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag27_AppJobs27_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs27",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three columns in this order: a Guid stored as text, a bigint, and optional
            /// text.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildAppJobTag27Columns(ColumnsBuilder table)
            {
                // A Guid in text form is 36 characters (32 hex digits and 4 hyphens). The ascii
                // collation stores each character in one byte, which keeps the key short. The
                // utf8mb4 charset lets the text column hold any Unicode character, including
                // 4-byte ones.
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// Same layout and cascade rules as AppJobTag27, applied to the 28 tables.
            /// </summary>
            internal void ConfigureAppJobTag28Keys(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag28", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobQueueTags28_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobs28_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildAppJobTag28Columns(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// Same layout and cascade rules as AppJobTag27, applied to the 29 tables.
            /// </summary>
            internal void ConfigureAppJobTag29Keys(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag29", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag29_AppJobQueueTags29_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag29_AppJobs29_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
