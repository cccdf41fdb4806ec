/*
 * Supplies SQL Server column and key definitions for the job-to-tag link tables suffixed 16 and 17
 * in the DropAppDataTables migration. Each Define method builds the same three columns and packs
 * them into a triple. The matching Configure method receives a CreateTableBuilder typed on that
 * triple and reads its JobId and TagId members to set a composite primary key and two cascading
 * foreign keys. The columns must therefore be defined before their keys can be configured.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using JobTagColumns = global::OperationBuilderTriple<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using JobTagKeyColumns = global::JobTagKey<AddColumnBuilder, AddColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The first two columns are non-nullable: the Guid maps to uniqueidentifier and the
            /// long to bigint. The nullable string column is typed nvarchar(max) and also carries a
            /// 16384 length limit.
            /// </summary>
            internal JobTagColumns DefineColumnsSetOne(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureJobTag16Keys(CreateTableBuilder<JobTagColumns> table)
            {
                // The key pairs JobId with TagId, so the same job and tag can be linked only once.
                table.PrimaryKey("PK_AppJobTag16", x => new JobTagKeyColumns(x.JobId, x.TagId));
                // With Cascade, deleting a tag in AppJobQueueTags16 also deletes its link rows
                // here.
                table.ForeignKey("FK_AppJobTag16_AppJobQueueTags16_TagId", x => x.TagId, "AppJobQueueTags16", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppJobTag16_AppJobs16_JobId", x => x.JobId, "AppJobs16", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This has the same shape as set one.
            /// </summary>
            internal JobTagColumns DefineColumnsSetTwo(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// These keys mirror the table 16 keys but point at the tables suffixed 17.
            /// </summary>
            internal void ConfigureJobTag17Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag17", x => new JobTagKeyColumns(x.JobId, x.TagId));
                // Deleting the referenced tag or job row removes matching links here.
                table.ForeignKey("FK_AppJobTag17_AppJobQueueTags17_TagId", x => x.TagId, "AppJobQueueTags17", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppJobTag17_AppJobs17_JobId", x => x.JobId, "AppJobs17", "Id", onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// This builds the same three columns again for a further table.
            /// </summary>
            internal JobTagColumns DefineColumnsSetThree(ColumnsBuilder table)
            {
                return new JobTagColumns(
                    table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }
        }
    }
}
