/*
 * Defines the SQL Server tables AppJobTag20, AppJobTag21 and AppJobTag22 for this migration as
 * reusable pieces. The Build methods return the three column definitions of a tag link table. The
 * Add...Keys methods put a composite primary key and two cascading foreign keys on a table built
 * with those columns. Each key method takes a CreateTableBuilder typed on the same TagColumns
 * triple, so its lambdas read JobId and TagId from the object a Build method returned. The
 * principal tables named in the foreign keys must already exist when these constraints are
 * created.
 */
using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using TagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using TagKey = global::JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns a non-null uniqueidentifier, a non-null bigint and a nullable text column.
            /// The explicit type string makes the SQL Server column nvarchar(max), while maxLength
            /// 16384 is also carried on the operation.
            /// </summary>
            internal TagColumns BuildTagColumns20(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddAppJobTag20Keys(CreateTableBuilder<TagColumns> table)
            {
                // The key order is JobId then TagId, so each job and tag pair can appear only once
                // in AppJobTag20.
                table.PrimaryKey("PK_AppJobTag20", x => new TagKey(x.JobId, x.TagId));
                // With cascade, deleting a tag row in AppJobQueueTags20 also deletes its link rows
                // here.
                table.ForeignKey(
                    name: "FK_AppJobTag20_AppJobQueueTags20_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs20 likewise removes every tag link of that job, so no
                // link outlives either side.
                table.ForeignKey(
                    name: "FK_AppJobTag20_AppJobs20_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Gives the same three columns as BuildTagColumns20, so a change to the table shape
            /// has to be made in each Build method separately.
            /// </summary>
            internal TagColumns BuildTagColumns21(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddAppJobTag21Keys(CreateTableBuilder<TagColumns> table)
            {
                // Uses the same key layout as AppJobTag20, but points at AppJobQueueTags21 and
                // AppJobs21.
                table.PrimaryKey("PK_AppJobTag21", x => new TagKey(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag21_AppJobQueueTags21_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag21_AppJobs21_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Gives the column set for AppJobTag22, identical to the 20 and 21 versions.
            /// </summary>
            internal TagColumns BuildTagColumns22(ColumnsBuilder table)
            {
                return new TagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
        }
    }
}
