/*
 * Defines, for an Entity Framework Core migration on SQLite, three job-to-tag link tables numbered
 * 36, 37 and 38. The column methods return a triple of column builders: a non-null Guid stored as
 * TEXT, a non-null long stored as INTEGER, and a nullable string stored as TEXT with a 16384
 * maxLength. Each table method receives a CreateTableBuilder typed by that triple. It adds a
 * composite primary key and two cascading foreign keys, selecting the triple's JobId and TagId
 * members.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Constraint names and principal tables all carry the suffix 36, so this link table
            /// refers only to AppJobs36 and AppJobQueueTags36.
            /// </summary>
            internal void BuildAppJobTag36Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key spans the JobId and TagId pair, so one job can hold a given tag only
                // once, and the database rejects a second row with the same pair.
                table.PrimaryKey("PK_AppJobTag36", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                // Deleting a tag from AppJobQueueTags36 also deletes every link row that points at
                // it.
                table.ForeignKey(
                    name: "FK_AppJobTag36_AppJobQueueTags36_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job from AppJobs36 removes its link rows as well, so with both
                // cascades a link row lasts only while its job and its tag both exist.
                table.ForeignKey(
                    name: "FK_AppJobTag36_AppJobs36_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the shared column set for the link tables; the same builder calls appear
            /// again in DefineJobTagColumnsCopy.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineJobTagColumns4(ColumnsBuilder table)
            {
                // Argument order decides which slot of the triple holds which column, so the Guid,
                // long and string positions must match how the triple exposes JobId and TagId.
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same layout as the 36 table, but every name and principal table uses the suffix 37.
            /// </summary>
            internal void BuildAppJobTag37Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag37", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag37_AppJobQueueTags37_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag37_AppJobs37_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs37",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Identical to DefineJobTagColumns4, so a change to one should be made in both, or the
            /// link tables will end up with different column types.
            /// </summary>
            internal OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineJobTagColumnsCopy(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// The 38 table repeats the key and cascade rules, pointing at AppJobs38 and
            /// AppJobQueueTags38.
            /// </summary>
            internal void BuildAppJobTag38Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag38", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag38_AppJobQueueTags38_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag38_AppJobs38_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs38",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
