/*
 * Supplies pieces of a SQLite table-creation migration. One method builds a set of four column
 * definitions. Two methods each add a primary key on Id and a cascading foreign key from QueueId
 * to a queue table. The key methods read only the Id and QueueId builders from the table builder's
 * columns object, so the columns must already be defined when they are called.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets keys for AppJobs4 on a table builder whose columns object holds thirty column
            /// builders.
            /// </summary>
            internal void ConfigureAppJobs4Keys(
                CreateTableBuilder<OperationBuilderTuple4<
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                    ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs4", x => x.Id);
                // Cascade means deleting a row in AppJobQueues4 also deletes every AppJobs4 row
                // whose QueueId points to it.
                table.ForeignKey(
                    name: "FK_AppJobs4_AppJobQueues4_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues4",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds four columns in order: a non-null INTEGER with SQLite autoincrement, a second
            /// non-null INTEGER, and two nullable TEXT columns capped at 16384 characters. The
            /// returned type matches the columns type that ConfigureAppJobQueueTags40Keys takes.
            /// </summary>
            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> CreateAppJobIdColumns(ColumnsBuilder table)
            {
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            /// <summary>
            /// Uses the same key pattern as AppJobs4, but the foreign key targets AppJobQueues40,
            /// so deleting a queue there removes its tag rows.
            /// </summary>
            internal void ConfigureAppJobQueueTags40Keys(
                CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags40", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppJobQueueTags40_AppJobQueues40_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues40",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
