/*
 * Configures the key constraints of three job-tag link tables, numbered 28 to 30, inside EF Core
 * create-table calls for PostgreSQL. Each method receives the builder for one table and adds a
 * composite primary key over JobId and TagId, plus two cascading foreign keys: one to the matching
 * tag table and one to the matching jobs table. The methods differ only in the number used in
 * their table and constraint names.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations;
    using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
    using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

    /// <inheritdoc />
    public partial class AddAppJobTags : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            internal void CreateAppJobTag28Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The key spans both columns, so a job can carry many tags and a tag many jobs,
                // but each job and tag pair appears at most once.
                table.PrimaryKey("PK_AppJobTag28", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                // With cascade delete, removing a row from AppJobQueueTags28 also removes every
                // link row that references it.
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobQueueTags28_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job in AppJobs28 likewise drops its tag links, so no link row
                // outlives either side.
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobs28_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the table 28 setup, aimed at the 29 tag and job tables.
            /// </summary>
            internal void CreateAppJobTag29Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag29", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppJobTag29_AppJobQueueTags29_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag29_AppJobs29_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout again, aimed at the 30 tag and job tables.
            /// </summary>
            internal void CreateAppJobTag30Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobTag30", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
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
        }
    }
}
