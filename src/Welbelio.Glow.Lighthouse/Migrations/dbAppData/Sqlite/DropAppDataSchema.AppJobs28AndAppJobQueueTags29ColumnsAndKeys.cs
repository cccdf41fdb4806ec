/*
 * Defines parts of an Entity Framework Core migration for SQLite that describe two job-related
 * tables, AppJobs28 and AppJobQueueTags29. One helper builds the four column definitions of a
 * table. The other two each add a primary key on Id and a cascading foreign key from QueueId to a
 * queue table. Those key helpers take a CreateTableBuilder typed over a column tuple, and their
 * lambdas pick Id and QueueId from that tuple.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    using AppJobColumns = OperationBuilderTuple4<
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
        AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;
    using AppJobQueueTagColumns = OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>;

    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Adds the keys to the AppJobs28 table, whose builder is typed over the thirty-column
            /// AppJobColumns tuple.
            /// </summary>
            internal void BuildAppJobsTable7(CreateTableBuilder<AppJobColumns> table)
            {
                table.PrimaryKey("PK_AppJobs28", x => x.Id);
                // Deleting a row in AppJobQueues28 also deletes every job whose QueueId points at
                // it.
                table.ForeignKey(
                    name: "FK_AppJobs28_AppJobQueues28_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns the four column builders in constructor order: an autoincrementing 64-bit
            /// integer, a required 64-bit integer, and two optional TEXT columns capped at 16384
            /// characters.
            /// </summary>
            internal AppJobQueueTagColumns CreateAppJobColumns2(ColumnsBuilder table)
            {
                // SQLite accepts AUTOINCREMENT only on an INTEGER PRIMARY KEY column, so the first
                // column must end up as the table's sole primary key.
                return new AppJobQueueTagColumns(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Uses the same key pattern for AppJobQueueTags29, but its foreign key targets
            /// AppJobQueues29 rather than AppJobQueues28.
            /// </summary>
            internal void BuildAppJobQueueTagsTable7(CreateTableBuilder<AppJobQueueTagColumns> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags29", x => x.Id);
                // Removing a queue row cascades to the tag rows that reference it.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags29_AppJobQueues29_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues29",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
