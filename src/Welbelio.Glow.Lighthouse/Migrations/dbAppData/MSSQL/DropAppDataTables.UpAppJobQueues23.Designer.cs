using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_2D(MigrationBuilder modelBuilder)
        {
            modelBuilder.CreateTable(
                name: "AppJobQueues23",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    JobQueueName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    JobQueueClass = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    JobQueueArgs = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    JobQueueData = table.Column<long>(type: "bigint", nullable: true),
                    JobQueueExtraData = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    JobQueueDescription = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    JobQueueDelay = table.Column<int>(type: "int", nullable: false),
                    JobQueueStartupJob = table.Column<bool>(type: "bit", nullable: false),
                    JobQueueSystemJob = table.Column<bool>(type: "bit", nullable: false),
                    JobQueueEnabled = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobQueues23", x => x.Id);
                });
        }
    }
}
