/*
 * Supplies the column shapes and key definitions for the SQLite job-to-tag link tables AppJobTag3
 * and AppJobTag30, for use inside table-creation calls. Each Build method returns a JobTagColumns
 * triple of column builders, and the matching Add method then receives the CreateTableBuilder
 * typed on that same triple. Through it, the Add method reads the JobId and TagId properties to
 * declare the composite key and the two foreign keys. The column and constraint halves therefore
 * have to be applied to the same table builder.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using JobTagColumns = global::OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds three columns in this order: a non-nullable Guid stored as TEXT, a
            /// non-nullable long stored as INTEGER, and a nullable string stored as TEXT with a
            /// model length cap of 16384.
            /// </summary>
            internal JobTagColumns BuildJobTagColumns(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Expects a builder created from BuildJobTagColumns, because the lambdas below read
            /// the JobId and TagId properties of that triple.
            /// </summary>
            internal void AddJobTagConstraints(CreateTableBuilder<JobTagColumns> table)
            {
                // Keying on the (JobId, TagId) pair rejects a second row for the same job and tag.
                table.PrimaryKey("PK_AppJobTag3", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                // With cascade delete, removing a tag from AppJobQueueTags3 also removes every
                // link row that points at it.
                table.ForeignKey(
                    name: "FK_AppJobTag3_AppJobQueueTags3_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag3_AppJobs3_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Produces the same three column shapes as BuildJobTagColumns; only the constraint
            /// method paired with it differs.
            /// </summary>
            internal JobTagColumns BuildJobTagColumnsAlt1(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same key layout as AddJobTagConstraints, but the names and principal tables use the
            /// 30 suffix instead of 3.
            /// </summary>
            internal void AddJobTagConstraintsAlt1(CreateTableBuilder<JobTagColumns> table)
            {
                // The constraint names must stay distinct from the AppJobTag3 ones.
                table.PrimaryKey("PK_AppJobTag30", x => new JobTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag30_AppJobQueueTags30_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag30_AppJobs30_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns the same column layout as the other two Build methods.
            /// </summary>
            internal JobTagColumns BuildJobTagColumnsAlt2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }
        }
    }
}
