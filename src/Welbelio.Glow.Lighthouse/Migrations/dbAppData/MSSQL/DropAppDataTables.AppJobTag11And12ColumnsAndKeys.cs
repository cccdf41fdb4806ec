/*
 * Supplies column and key definitions for SQL Server job-tag link tables inside the
 * DropAppDataTables migration. Each DefineJobTagColumnsSet method builds the same three columns
 * and returns them together as one JobTagColumns value. AddJobTagKeys11 and AddJobTagKeys12 take a
 * create-table builder over such a value and read its JobId and TagId members. They use those
 * members to add a composite primary key and two cascading foreign keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobTagColumns = global::OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagKeyColumns = global::JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Arguments are positional: the triple's constructor receives the Guid, bigint and
            /// nullable string builders in this order, so swapping them changes which member each
            /// column is bound to.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsSet1(ColumnsBuilder table)
            {
                // The explicit type nvarchar(max) sets the SQL column type, and maxLength 16384 is
                // recorded on the operation alongside it.
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddJobTagKeys11(CreateTableBuilder<JobTagColumns> table)
            {
                // The key spans JobId and TagId, so a job may have many tags and a tag many jobs,
                // but each pair is stored once and inserting a duplicate pair fails.
                table.PrimaryKey("PK_AppJobTag11", x => new JobTagKeyColumns(x.JobId, x.TagId));
                // Deleting a row in AppJobQueueTags11 removes every AppJobTag11 row whose TagId
                // points at it.
                table.ForeignKey(
                    name: "FK_AppJobTag11_AppJobQueueTags11_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Likewise, deleting a job in AppJobs11 removes its tag links, so link rows cannot
                // outlive either side.
                table.ForeignKey(
                    name: "FK_AppJobTag11_AppJobs11_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs11",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Each call makes new column builders from the given table, so one set is not shared
            /// between tables.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsSet2(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same shape as AddJobTagKeys11, but every name and target refers to the 12 tables,
            /// keeping constraint names distinct across the schema.
            /// </summary>
            internal void AddJobTagKeys12(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag12", x => new JobTagKeyColumns(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag12_AppJobQueueTags12_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag12_AppJobs12_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs12",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Like the other sets, this only defines columns and adds no keys itself.
            /// </summary>
            internal JobTagColumns DefineJobTagColumnsSet3(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
        }
    }
}
