/*
 * Supplies the column and key definitions for job-to-tag link tables in the initial PostgreSQL
 * schema. Each Define method adds the same three columns to a table being created and returns
 * their builders together as one triple. The AddJobTagKeys methods take a table builder typed on
 * that triple and declare its composite primary key and two cascading foreign keys, so a Define
 * result must be the column set of the table whose keys are then added. The 34 and 35 key methods
 * differ only in the table and constraint names they use.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds a non-nullable uuid, a non-nullable bigint and a nullable string whose
            /// 16384-character cap matches the varchar length, and returns them in that order.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineJobTagColumnsFirst(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Call this only on a table whose columns came from a Define method, since the key
            /// lambdas read JobId and TagId from that column triple.
            /// </summary>
            internal void AddJobTagKeys34(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The composite key on JobId and TagId lets a job carry a given tag at most once,
                // so inserting the same pair a second time fails.
                table.PrimaryKey("PK_AppJobTag34", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                // With cascade, deleting a tag row in AppJobQueueTags34 also deletes every link
                // row that references it.
                table.ForeignKey(
                    name: "FK_AppJobTag34_AppJobQueueTags34_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // In the same way, deleting a job in AppJobs34 deletes all of its link rows.
                table.ForeignKey(
                    name: "FK_AppJobTag34_AppJobs34_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Identical to DefineJobTagColumnsFirst, so changing one column set without the others
            /// makes the link tables differ in shape.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineJobTagColumnsSecond(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Mirrors AddJobTagKeys34, but every constraint name and principal table is the set-35
            /// one.
            /// </summary>
            internal void AddJobTagKeys35(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag35", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag35_AppJobQueueTags35_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag35_AppJobs35_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs35",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// A third copy of the same uuid, bigint and nullable string column set.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineJobTagColumnsThird(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }
        }
    }
}
