using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using JobTagColumns = OperationBuilderTriple<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            internal void BuildJobTag28Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag28", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobQueueTags28_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag28_AppJobs28_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal void BuildJobTag29Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag29", x => new { x.JobId, x.TagId });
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

            internal void BuildJobTag30Keys(CreateTableBuilder<JobTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobTag30", x => new { x.JobId, x.TagId });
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
