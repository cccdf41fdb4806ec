using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The GUID is stored as 36 characters of text. The ascii collation keeps it at one
            /// byte per character and compares case-insensitively, so upper- and lower-case hex
            /// forms match.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildAppJobTag8Columns(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddAppJobTag8Keys(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The composite key allows each job and tag pair only once; inserting the same
                // pair again fails.
                table.PrimaryKey("PK_AppJobTag8", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));

                // AppJobQueueTags8 and AppJobs8 must already exist when this table is created, or
                // the foreign keys cannot be added. Cascade removes a link row when its tag or job
                // is deleted.
                table.ForeignKey(
                    name: "FK_AppJobTag8_AppJobQueueTags8_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);

                table.ForeignKey(
                    name: "FK_AppJobTag8_AppJobs8_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs8",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same column types and order as BuildAppJobTag8Columns.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> BuildAppJobTag9Columns(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// Same keys and cascade rules as AppJobTag8, against AppJobQueueTags9 and AppJobs9,
            /// which must also exist first.
            /// </summary>
            internal void AddAppJobTag9Keys(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag9", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));

                table.ForeignKey(
                    name: "FK_AppJobTag9_AppJobQueueTags9_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);

                table.ForeignKey(
                    name: "FK_AppJobTag9_AppJobs9_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs9",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
