/*
 * Supplies the column and key definitions for two job-tag link tables, suffixed 4 and 39, for
 * table creation in an EF Core SQL Server migration. Each column builder returns three column
 * definitions: a non-null Guid, a non-null long and a nullable string. Each key method then adds a
 * composite primary key and two cascading foreign keys over those columns, so the columns must be
 * built before the keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobTagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagPrimaryKey = global::JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Each call asks the given ColumnsBuilder for fresh column operations, so every table
            /// built with it gets its own column set rather than a shared one.
            /// </summary>
            internal JobTagColumns BuildJobTagColumns39(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddJobTag39Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // The composite key pairs JobId with TagId, so a job can carry a given tag only
                // once, while jobs and tags can otherwise repeat.
                table.PrimaryKey("PK_AppJobTag39", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                // With cascade delete, removing a tag row from AppJobQueueTags39 removes every
                // link row here that points to it.
                table.ForeignKey(
                    name: "FK_AppJobTag39_AppJobQueueTags39_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Removing a job from AppJobs39 likewise removes its link rows.
                table.ForeignKey(
                    name: "FK_AppJobTag39_AppJobs39_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same three column definitions as BuildJobTagColumns39.
            /// </summary>
            internal JobTagColumns BuildJobTagColumnsAlt(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddJobTag4Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // Same key layout as the 39 table, named and pointed at the 4 tables.
                table.PrimaryKey("PK_AppJobTag4", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag4_AppJobQueueTags4_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // References AppJobs4, which must already exist when this constraint is created.
                table.ForeignKey(
                    name: "FK_AppJobTag4_AppJobs4_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same three column definitions again, with the same types, nullability and
            /// length.
            /// </summary>
            internal JobTagColumns BuildJobTagColumnsExtra(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
        }
    }
}
