/*
 * Supplies the column and constraint definitions for two tables that the migration creates through
 * CreateTableBuilder callbacks. DefineColumns27 produces four column builders wrapped in a generic
 * holder, and BuildAppJobQueueTagsTable5 then adds a key and a foreign key to a table built from
 * that holder. BuildAppJobsTable5 does the same for a thirty-column holder. The constraint methods
 * reach columns through the holder's Id and QueueId members, so each one only accepts a table
 * whose columns came from its matching holder type.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildAppJobsTable5(CreateTableBuilder<OperationBuilderTuple4<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Id is the only primary key column, so every AppJobs22 row needs a unique,
                // non-null Id.
                table.PrimaryKey("PK_AppJobs22", x => x.Id);
                // Deleting a row in AppJobQueues22 also makes the database delete every AppJobs22
                // row whose QueueId points at it.
                table.ForeignKey(
                    name: "FK_AppJobs22_AppJobQueues22_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues22",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineColumns27(ColumnsBuilder table)
            {
                // The first column is an SQL Server identity that starts at 1 and steps by 1, so
                // inserts supply no value for it. The two string columns are nullable
                // nvarchar(max) with a declared maximum length of 16384.
                return new OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
            }

            internal void BuildAppJobQueueTagsTable5(CreateTableBuilder<OperationBuilderQuad2<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppJobQueueTags23", x => x.Id);
                // QueueId must match an existing AppJobQueues23 Id, and removing that queue row
                // cascades to its tag rows.
                table.ForeignKey(
                    name: "FK_AppJobQueueTags23_AppJobQueues23_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues23",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
