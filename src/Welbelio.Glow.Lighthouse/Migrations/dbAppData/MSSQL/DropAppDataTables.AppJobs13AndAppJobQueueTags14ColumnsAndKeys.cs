/*
 * Defines the columns and key constraints for the AppJobs13 and AppJobQueueTags14 tables in an
 * Entity Framework Core migration that targets SQL Server. BuildAppJobColumns returns a
 * four-column set. The two Configure methods then receive a table builder typed on a column-set
 * object and pick the key and foreign-key columns through its Id and QueueId members. Each table
 * gets a single-column primary key and a cascading foreign key to a queue table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

/// <inheritdoc />
public partial class DropAppDataTables : Migration
{
    private sealed partial class ColumnDefinitions
    {
        /// <summary>
        /// Sets Id as the AppJobs13 primary key and links QueueId to AppJobQueues13.Id. Because the
        /// delete action is Cascade, deleting a queue row also deletes every AppJobs13 row that
        /// points to it.
        /// </summary>
        internal void ConfigureAppJobsTable2(CreateTableBuilder<OperationBuilderTuple4<
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder,
            AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobs13", x => x.Id);
            table.ForeignKey(
                name: "FK_AppJobs13_AppJobQueues13_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues13",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        internal OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> BuildAppJobColumns(ColumnsBuilder table)
        {
            // The first column is a SQL Server identity with seed 1 and increment 1, so inserted
            // rows receive 1, 2, 3 and so on. The second column is a required bigint, and the last
            // two are nullable nvarchar(max) strings.
            return new OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                table.Column<long>(type: "bigint", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                table.Column<long>(type: "bigint", nullable: false),
                table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));
        }

        /// <summary>
        /// Uses the same key pattern for AppJobQueueTags14, but its foreign key points to
        /// AppJobQueues14, not AppJobQueues13. Deleting a queue row therefore cascades to that
        /// queue's tag rows.
        /// </summary>
        internal void ConfigureAppJobQueueTagsTable2(CreateTableBuilder<OperationBuilderQuad2<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
        {
            table.PrimaryKey("PK_AppJobQueueTags14", x => x.Id);
            table.ForeignKey(
                name: "FK_AppJobQueueTags14_AppJobQueues14_QueueId",
                column: x => x.QueueId,
                principalTable: "AppJobQueues14",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
