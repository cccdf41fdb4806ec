/*
 * Defines the columns, composite primary keys and cascading foreign keys of the AppJobTag0,
 * AppJobTag1 and AppJobTag10 tables for the SQLite AppData migration. The Define methods build a
 * three-column triple from a ColumnsBuilder. The Create methods take a CreateTableBuilder typed
 * over that same triple and add keys that refer to its JobId and TagId members.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the constraints for AppJobTag0. Both key columns are taken from the triple
            /// built by the column definition, not named by string.
            /// </summary>
            internal void CreateAppJobTagTable0(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // A composite key over JobId and TagId, so a given job–tag pair can occur at most
                // once in this table.
                table.PrimaryKey("PK_AppJobTag0", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                // With Cascade, deleting a row in AppJobQueueTags0 also deletes its links here.
                // The next foreign key does the same for jobs in AppJobs0.
                table.ForeignKey(
                    name: "FK_AppJobTag0_AppJobQueueTags0_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag0_AppJobs0_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs0",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds three columns: a Guid stored as TEXT, a long stored as INTEGER, and an
            /// optional string limited to 16384 characters. The argument order must match the
            /// triple's constructor parameters, or the builders land on the wrong members.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineAppJobTagColumns0(ColumnsBuilder table)
            {
                // Only the string column is nullable. The Guid and long columns are required.
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(table.Column<Guid>(type: "TEXT"), table.Column<long>(type: "INTEGER"), table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Has the same shape as table 0, but every constraint name and both principal tables
            /// use suffix 1. Each numbered tag table therefore links only to its own numbered jobs
            /// and queue-tag tables.
            /// </summary>
            internal void CreateAppJobTagTable1(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag1", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag1_AppJobQueueTags1_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag1_AppJobs1_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs1",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same column types and limits as DefineAppJobTagColumns0.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineAppJobTagColumns1(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(table.Column<Guid>(type: "TEXT"), table.Column<long>(type: "INTEGER"), table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Table 10 follows the same pattern and points at AppJobQueueTags10 and AppJobs10.
            /// </summary>
            internal void CreateAppJobTagTable10(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag10", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag10_AppJobQueueTags10_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags10",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Removing a job from AppJobs10 also removes all of its tag links in AppJobTag10.
                table.ForeignKey(
                    name: "FK_AppJobTag10_AppJobs10_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs10",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
