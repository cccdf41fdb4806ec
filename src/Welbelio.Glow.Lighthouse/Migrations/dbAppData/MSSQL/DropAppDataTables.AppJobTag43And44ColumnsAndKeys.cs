/*
 * Supplies column and key definitions for job–tag link tables, for use by the DropAppDataTables
 * migration. The three column methods build the same shape: a non-null uniqueidentifier, a
 * non-null bigint and a nullable text column, bundled into the triple type aliased below.
 * AddJobTagKeys43 and AddJobTagKeys44 take a create-table builder typed on that triple. Each adds
 * a composite primary key over JobId and TagId and two cascading foreign keys to that table's
 * numbered job and queue-tag tables.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using JobTagColumns = global::OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagKeyColumns = global::JobTagKey<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Returns the three columns in this order; the key methods reach two of them only
            /// through x.JobId and x.TagId on the triple.
            /// </summary>
            internal JobTagColumns AddJobTagColumnsFirst(ColumnsBuilder table)
            {
                // The text column names nvarchar(max) as its explicit type, so that type, not the
                // 16384 maxLength, sets the SQL Server column type.
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void AddJobTagKeys43(CreateTableBuilder<JobTagColumns> table)
            {
                // The composite key rejects a second row with the same job and tag pair.
                table.PrimaryKey("PK_AppJobTag43", x => new JobTagKeyColumns(x.JobId, x.TagId));
                // With Cascade, deleting a row from AppJobQueueTags43 deletes every AppJobTag43
                // row whose TagId refers to it; AppJobQueueTags43 must already exist when this
                // constraint is created.
                table.ForeignKey(
                    name: "FK_AppJobTag43_AppJobQueueTags43_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // The same rule holds on the job side: deleting a job from AppJobs43 deletes its
                // tag links, and AppJobs43 must exist first.
                table.ForeignKey(
                    name: "FK_AppJobTag43_AppJobs43_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs43",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the same three columns as AddJobTagColumnsFirst, so a change to one set is
            /// not carried to the others.
            /// </summary>
            internal JobTagColumns AddJobTagColumnsSecond(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Matches AddJobTagKeys43 for the 44 tables; only the constraint and principal table
            /// names differ.
            /// </summary>
            internal void AddJobTagKeys44(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag44", x => new JobTagKeyColumns(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag44_AppJobQueueTags44_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag44_AppJobs44_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the third copy of the same column set, with the same types, nullability and
            /// length.
            /// </summary>
            internal JobTagColumns AddJobTagColumnsThird(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
        }
    }
}
