/*
 * Defines, for the SQL Server app-data schema, helpers that build job-tag link tables in this
 * migration. Each Create method returns a triple of column builders (uniqueidentifier, bigint and
 * nullable nvarchar(max)), and that triple becomes the typed row of a CreateTableBuilder. The
 * matching AddJobTagKeys method reads column properties from that row to declare a composite
 * primary key and two foreign keys, so it must run inside the create-table call that received
 * those columns.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Pomelo.EntityFrameworkCore.MySql.Storage.Json;
using JobTagColumns = OperationBuilderTriple<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;
using JobTagKeyColumns = JobTagKey<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_MSSQL))]
    [Migration("20240312115846_v0")]
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Builds the three columns of a link table; the two non-nullable columns hold key
            /// values, and only the text column accepts null.
            /// </summary>
            internal JobTagColumns CreateJobTagColumns(ColumnsBuilder table)
            {
                // The explicit type strings set the SQL Server column types, with maxLength 16384
                // passed alongside nvarchar(max).
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Declares the keys for a table built from these columns; the 25 suffix keeps its
            /// constraint names distinct from the 26 set.
            /// </summary>
            internal void AddJobTagKeys25(CreateTableBuilder<JobTagColumns> table)
            {
                // The primary key spans JobId and TagId together, so a job can carry many tags but
                // each job-tag pair appears only once.
                table.PrimaryKey("PK_AppJobTag25", x => new JobTagKeyColumns(x.JobId, x.TagId));
                // Deleting a tag row removes its link rows, while NoAction on update rejects
                // changing a referenced Id that links still point to. AppJobQueueTags25 must
                // already exist when this table is created.
                table.ForeignKey(
                    name: "FK_AppJobTag25_AppJobQueueTags25_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags25",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
                // The same rules apply toward AppJobs25, so removing a job removes its tag links.
                table.ForeignKey(
                    name: "FK_AppJobTag25_AppJobs25_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs25",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Uses the same column layout as CreateJobTagColumns, for another link table.
            /// </summary>
            internal JobTagColumns CreateJobTagColumnsAgain(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Uses the same key shape as AddJobTagKeys25, pointed at the tables with the 26
            /// suffix.
            /// </summary>
            internal void AddJobTagKeys26(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag26", x => new JobTagKeyColumns(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag26_AppJobQueueTags26_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags26",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag26_AppJobs26_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs26",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// A third copy of the same three-column layout.
            /// </summary>
            internal JobTagColumns CreateJobTagColumnsThird(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
        }
    }
}
