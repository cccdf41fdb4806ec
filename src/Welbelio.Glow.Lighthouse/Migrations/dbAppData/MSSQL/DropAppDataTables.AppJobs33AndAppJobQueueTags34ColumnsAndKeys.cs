/*
 * Holds helper steps for creating SQL Server tables in a migration: primary and foreign keys for
 * AppJobs33 and AppJobQueueTags34, plus a four-column definition whose type matches the
 * AppJobQueueTags34 builder. The column object is built first and passed to CreateTable. The key
 * methods then run on the resulting table builder, so they rely on that object exposing Id and
 * QueueId.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumn = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The thirty-column tuple type must match the column object given to CreateTable for
            /// AppJobs33, or this method cannot be passed as its constraints step.
            /// </summary>
            internal void BuildAppJobsTable8(CreateTableBuilder<OperationBuilderTuple4<
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn,
                AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>> table)
            {
                table.PrimaryKey("PK_AppJobs33", x => x.Id);
                // Cascade means deleting an AppJobQueues33 row also deletes its AppJobs33 rows.
                table.ForeignKey(
                    name: "FK_AppJobs33_AppJobQueues33_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<AddColumn, AddColumn, AddColumn, AddColumn> DefineAppJobsColumns2(ColumnsBuilder table)
            {
                // The first column is an identity that starts at 1 and steps by 1. Both string
                // columns are nullable and limited to 16384 characters, though stored as
                // nvarchar(max).
                return new OperationBuilderQuad2<AddColumn, AddColumn, AddColumn, AddColumn>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildAppJobQueueTagsTable8(CreateTableBuilder<OperationBuilderQuad2<AddColumn, AddColumn, AddColumn, AddColumn>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags34", x => x.Id);
                // The same cascade rule ties each tag row to an AppJobQueues34 row.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags34_AppJobQueues34_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
