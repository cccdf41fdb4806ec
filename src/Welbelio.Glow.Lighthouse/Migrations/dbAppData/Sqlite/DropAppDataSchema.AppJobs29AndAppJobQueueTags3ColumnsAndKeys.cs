/*
 * Supplies pieces of a SQLite table-creation migration: key and foreign-key setup for the
 * AppJobs29 and AppJobQueueTags3 tables, and a four-column definition set. DefineAppJobColumns8
 * returns the same column-set type that BuildAppJobQueueTagsTable8 takes as its table builder.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Runs against a table builder whose column set has thirty entries, and adds only
            /// keys, not columns.
            /// </summary>
            internal void BuildAppJobsTable8(CreateTableBuilder<OperationBuilderTuple4<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs29", x => x.Id);
                // With Cascade, deleting a row in AppJobQueues29 also deletes every AppJobs29 row
                // whose QueueId holds that row's Id.
                table.ForeignKey(
                    name: "FK_AppJobs29_AppJobQueues29_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds four columns in fixed order: an autoincrementing integer, a required integer,
            /// and two optional text columns of at most 16384 characters.
            /// </summary>
            internal OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineAppJobColumns8(ColumnsBuilder table)
            {
                // The argument order fixes which column ends up in which slot of the returned set,
                // so reordering these calls changes which column each slot refers to.
                return new OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Uses the Id and QueueId members of the four-column set as the key columns.
            /// </summary>
            internal void BuildAppJobQueueTagsTable8(CreateTableBuilder<OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags3", x => x.Id);
                // Deleting a row in AppJobQueues3 removes its matching AppJobQueueTags3 rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags3_AppJobQueues3_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues3",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
