/*
 * Adds two table-creation helpers to the partial DropAppDataTables migration, each building one
 * table through the MigrationBuilder it is given. Both tables get a SQL Server identity key Id and
 * a QueueId column tied to a queue table by a cascading foreign key, so that queue table must
 * already exist when a helper runs.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    protected void createTable_AppJobs34(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
            name: Tables.AppJobs,
            columns: table => new
            {
                Id = table.Column<long>(type: Columns.BIGINT, nullable: false)
                .Annotation("SqlServer:Identity", "1, 1"),
                QueueId = table.Column<long>(type: Columns.BIGINT, nullable: false),
                SignalPayload = table.Column<string>(type: Columns.NVARCHAR_MAX, nullable: true),
                SignalResponsePayload = table.Column<string>(type: Columns.NVARCHAR_16384, nullable: true)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppJobs34", x => x.Id);
                // Cascade means deleting a queue row in AppJobQueues34 also deletes all of its job
                // rows. The principal table is named by a literal rather than through Tables.
                table.ForeignKey(
                    name: "FK_AppJobs34_AppJobQueues34_QueueId",
                    column: x => x.QueueId,
                    principalTable: "AppJobQueues34",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });
    }

    /// <summary>
    /// Unlike the jobs table, this table's column types are literal SQL strings rather than Columns
    /// constants.
    /// </summary>
    protected void createTable_AppJobQueueTags35(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.CreateTable(
    name: Tables.AppJobQueueTags,
    columns: table => new
    {
        Id = table.Column<long>(type: "bigint", nullable: false)
        .Annotation("SqlServer:Identity", "1, 1"),
        QueueId = table.Column<long>(type: "bigint", nullable: false),
        Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
        Tag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
    },
    constraints: table =>
    {
        // Constraint names carry the 35 suffix. SQL Server needs constraint names to be unique per
        // schema, so they must stay distinct from the jobs table's names.
        table.PrimaryKey("PK_AppJobQueueTags35", x => x.Id);
        table.ForeignKey(
            name: "FK_AppJobQueueTags35_AppJobQueues35_QueueId",
            column: x => x.QueueId,
            principalTable: "AppJobQueues35",
            principalColumn: "Id",
            onDelete: ReferentialAction.Cascade);
    });
    }
}
