/*
 * Adds the key constraints for three numbered job-tag link tables, 46, 47 and 48, each joining a
 * job row to a queue-tag row with the same number. Each method takes a table builder whose columns
 * expose JobId and TagId, then declares a composite primary key and two cascading foreign keys.
 * The methods keep no state and can run in any order, but each must get its own table's builder
 * because its constraint names are fixed.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class CacheEntryTagTables
        {
            /// <summary>
            /// AppJobQueueTags46 and AppJobs46 must already exist when these constraints are
            /// applied, because both foreign keys point at their Id columns.
            /// </summary>
            internal void BuildJobTag46Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The pair (JobId, TagId) is unique, so a job holds a given tag only once;
                // inserting job 5 with tag 9 twice fails.
                table.PrimaryKey("PK_AppJobTag46", x => new { x.JobId, x.TagId });
                // Cascade means deleting a tag row also deletes every link row that points at it.
                table.ForeignKey(
                    name: "FK_AppJobTag46_AppJobQueueTags46_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a job likewise removes all its tag links, so no link outlives either
                // side.
                table.ForeignKey(
                    name: "FK_AppJobTag46_AppJobs46_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout as the 46 builder, pointing at the 47 job and tag tables.
            /// </summary>
            internal void BuildJobTag47Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag47", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag47_AppJobQueueTags47_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag47_AppJobs47_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs47",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Same layout again for 48; another number needs its own method, with every name and
            /// principal table changed to match.
            /// </summary>
            internal void BuildJobTag48Table(CreateTableBuilder<OperationBuilderTriple<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppJobTag48", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag48_AppJobQueueTags48_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag48_AppJobs48_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
