/*
 * Supplies the column and constraint callbacks for numbered job-to-tag link tables (suffixes 40,
 * 41 and 42) in a SQLite migration, shaped to match the columns and constraints parameters of
 * MigrationBuilder.CreateTable. A BuildColumnsNN method returns a triple of column builders. The
 * matching CreateJobTagNNTable method then receives a CreateTableBuilder over that triple type and
 * reads its JobId and TagId members to declare the keys. Each table gets a composite primary key
 * and two cascading foreign keys to the tables with the same numeric suffix.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using JobTagColumns = global::OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagPrimaryKey = global::JobTagKey<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Declares the key and references for the 40 table; it relies on the column object
            /// from a columns callback exposing JobId and TagId.
            /// </summary>
            internal void CreateJobTag40Table(CreateTableBuilder<JobTagColumns> table)
            {
                // The composite key allows each JobId and TagId pair at most once, and the order
                // given sets the key's column order with JobId first.
                table.PrimaryKey("PK_AppJobTag40", x => new JobTagPrimaryKey(x.JobId, x.TagId));
                // Deleting a tag row in AppJobQueueTags40 also deletes every link row that points
                // to it.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobQueueTags40_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs40 likewise removes its link rows, so a link row cannot
                // outlive either of its ends.
                table.ForeignKey(
                    name: "FK_AppJobTag40_AppJobs40_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the three columns in order: a non-null Guid stored as TEXT, a non-null long
            /// stored as INTEGER, and a nullable string.
            /// </summary>
            internal JobTagColumns BuildColumns40(ColumnsBuilder table)
            {
                // The 16384 maxLength is recorded in the model, but SQLite itself does not enforce
                // a length on TEXT columns.
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same key and cascade layout as the 40 version; only the names and principal tables
            /// switch to the 41 suffix.
            /// </summary>
            internal void CreateJobTag41Table(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag41", x => new JobTagPrimaryKey(x.JobId, x.TagId));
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
            /// Column types, nullability and length match BuildColumns40 exactly, so the tables
            /// differ only by name.
            /// </summary>
            internal JobTagColumns BuildColumns41(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same layout again with the 42 suffix, pointing at AppJobQueueTags42 and AppJobs42.
            /// </summary>
            internal void CreateJobTag42Table(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag42", x => new JobTagPrimaryKey(x.JobId, x.TagId));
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
