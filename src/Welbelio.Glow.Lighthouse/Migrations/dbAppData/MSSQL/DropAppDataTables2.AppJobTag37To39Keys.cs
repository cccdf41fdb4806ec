/*
 * Sets the primary key and two foreign keys of the AppJobTag37, AppJobTag38 and AppJobTag39 link
 * tables, each inside a table-creation call that already holds three column builders. Only the
 * JobId and TagId columns are referenced here. The three methods differ only in the numeric suffix
 * of every table and constraint name, so a change to one usually belongs in all three.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables2 : Migration
{
    private sealed partial class AppJobTagTableBuilders
    {
        internal void BuildAppJobTag37Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            // The composite key over JobId and TagId lets a job carry a given tag only once, so
            // inserting the pair (5, 2) twice fails.
            table.PrimaryKey("PK_AppJobTag37", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
            // With cascade, deleting a tag from AppJobQueueTags37 also removes every link row that
            // names it.
            table.ForeignKey(
                name: "FK_AppJobTag37_AppJobQueueTags37_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags37",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            // Likewise, deleting the AppJobs37 row with Id 5 deletes every AppJobTag37 row whose
            // JobId is 5.
            table.ForeignKey(
                name: "FK_AppJobTag37_AppJobs37_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs37",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal void BuildAppJobTag38Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            // The suffix keeps each constraint name distinct from the ones the 37 and 39 builders
            // create.
            table.PrimaryKey("PK_AppJobTag38", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
            table.ForeignKey(
                name: "FK_AppJobTag38_AppJobQueueTags38_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags38",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppJobTag38_AppJobs38_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs38",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal void BuildAppJobTag39Table(CreateTableBuilder<OperationBuilderTriple<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobTag39", x => new JobTagKey<ColumnBuilder, ColumnBuilder>(x.JobId, x.TagId));
            table.ForeignKey(
                name: "FK_AppJobTag39_AppJobQueueTags39_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags39",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            // Both keys point at tables with the same suffix, so a row here must match rows in
            // AppJobs39 and AppJobQueueTags39.
            table.ForeignKey(
                name: "FK_AppJobTag39_AppJobs39_JobId",
                column: x => x.JobId,
                principalTable: "AppJobs39",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
