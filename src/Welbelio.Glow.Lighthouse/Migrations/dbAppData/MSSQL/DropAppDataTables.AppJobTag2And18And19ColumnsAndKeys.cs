/*
 * Holds helpers that shape the job-tag link tables numbered 2, 18 and 19 for the DropAppDataTables
 * migration. The column helpers build three columns and wrap them in a triple. The key helpers
 * then use that triple's JobId and TagId members to add a composite primary key and two cascading
 * foreign keys. In EF Core's CreateTable, whatever the columns lambda returns sets the type of the
 * builder that the constraints lambda receives. So a key helper's parameter fits a table whose
 * columns came from one of these column helpers.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets up table 18's keys. The primary key spans the pair, so the same job and tag can
            /// be linked at most once.
            /// </summary>
            internal void AddJobTagKeys18(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag18", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // The cascade means deleting a row in AppJobQueueTags18 also removes every link
                // row that points to it.
                table.ForeignKey(
                    name: "FK_AppJobTag18_AppJobQueueTags18_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs18 likewise removes that job's link rows, so no link
                // outlives either parent.
                table.ForeignKey(
                    name: "FK_AppJobTag18_AppJobs18_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Adds three columns in this order: a non-null uniqueidentifier, a non-null bigint,
            /// and a nullable text column.
            /// </summary>
            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineJobTagColumns(ColumnsBuilder table)
            {
                // The text column's explicit type, nvarchar(max), sets its store type, while
                // maxLength 16384 is also recorded on the add-column operation.
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Does the same key setup as AddJobTagKeys18, but against the tables suffixed 19.
            /// </summary>
            internal void AddJobTagKeys19(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag19", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag19_AppJobQueueTags19_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag19_AppJobs19_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same three columns as DefineJobTagColumns.
            /// </summary>
            internal OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineJobTagColumnsAlt(ColumnsBuilder table)
            {
                return new OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Does the same key setup for the tables suffixed 2, again with cascading deletes from
            /// both parents.
            /// </summary>
            internal void AddJobTagKeys2(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag2", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag2_AppJobQueueTags2_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag2_AppJobs2_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs2",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
