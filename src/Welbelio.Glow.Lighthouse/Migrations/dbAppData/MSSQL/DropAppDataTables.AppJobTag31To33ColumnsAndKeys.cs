/*
 * Supplies the column layout and key setup for three job-tag link tables, numbered 31 to 33, in an
 * EF Core migration targeting SQL Server. The Define methods return a triple of add-column
 * builders: a non-null GUID, a non-null bigint and a nullable string. Each Configure method takes
 * a table builder typed on that same triple, so it can only be applied to a table whose columns
 * were built as such a triple. It then declares a composite primary key on JobId and TagId, plus
 * two foreign keys with Restrict delete behavior.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;
using JobTagColumns = OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

using System;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureJobTag31Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // The key is built from JobId first, then TagId, so any given job-tag pair can be
                // stored at most once.
                table.PrimaryKey("PK_AppJobTag31", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // Restrict makes deleting a row in AppJobQueueTags31 fail while any link row still
                // references it, instead of removing those link rows.
                table.ForeignKey(
                    name: "FK_AppJobTag31_AppJobQueueTags31_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                // With both foreign keys restricted, link rows must be deleted before either the
                // job or the tag they point to.
                table.ForeignKey(
                    name: "FK_AppJobTag31_AppJobs31_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs31",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }

            internal JobTagColumns DefineJobTagColumns31(ColumnsBuilder table)
            {
                // The column type is given explicitly as nvarchar(max), so the 16384 maxLength is
                // carried in the operation rather than setting the SQL type.
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Same shape as the 31 setup, but every constraint name and principal table carries
            /// 32, which keeps constraint names distinct across the numbered table sets.
            /// </summary>
            internal void ConfigureJobTag32Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag32", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag32_AppJobQueueTags32_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                table.ForeignKey(
                    name: "FK_AppJobTag32_AppJobs32_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs32",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }

            /// <summary>
            /// Produces the same three column definitions as the 31 version.
            /// </summary>
            internal JobTagColumns DefineJobTagColumns32(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureJobTag33Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // Mirrors the earlier key setups, pointing at the 33 parent tables.
                table.PrimaryKey("PK_AppJobTag33", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag33_AppJobQueueTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
                table.ForeignKey(
                    name: "FK_AppJobTag33_AppJobs33_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Restrict);
            }
        }
    }
}
