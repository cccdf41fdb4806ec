#region

using System;

using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#endregion

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobs17Table(CreateTableBuilder<OperationBuilderTuple4<
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
                AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobs17", x => x.Id);
                // Deleting a queue row also deletes every job that references it.
                table.ForeignKey(
                    name: "FK_AppJobs17_AppJobQueues17_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues17",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds the four columns of the queue-tag table in order: an auto-increment bigint
            /// id, a required bigint, and two nullable utf8mb4 TEXT fields.
            /// </summary>
            internal OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildAppJobColumns(ColumnsBuilder table)
            {
                // The explicit "TEXT" type sets the column type MySQL creates, and utf8mb4 lets
                // the two text fields hold any Unicode character.
                return new OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            /// <summary>
            /// The key lambdas read Id and QueueId from the builder type that BuildAppJobColumns
            /// returns.
            /// </summary>
            internal void BuildAppJobQueueTagsTable4(CreateTableBuilder<OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags18", x => x.Id);
                // Deleting a queue row deletes its tags, and NoAction on update means a changed
                // queue Id is not carried over to them.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags18_AppJobQueues18_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues18",
                    principalColumn: "Id",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
