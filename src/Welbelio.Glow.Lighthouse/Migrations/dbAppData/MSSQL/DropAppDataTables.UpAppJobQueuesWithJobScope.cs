/*
 * Creates the AppJobQueues table on SQL Server as one private step of the partial
 * DropAppDataTables migration. Up_30 only builds the table with its columns and primary key; it
 * adds no indexes, foreign keys or seed rows.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_30(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column seeded at 1 and stepping by 1, so SQL Server assigns it on
            // insert. JobCompileFlag, JobFinishFlag and JobRejectFlag are the only non-nullable
            // columns apart from Id, so every insert must supply them.
            migrationBuilder.CreateTable(
                name: "AppJobQueues",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    JobScope = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    JobRelativeID = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    JobID = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    JobOwnerID_AuthOwner = table.Column<long>(type: "bigint", nullable: true),
                    JobPayload = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    JobRequestID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    JobCompileFlag = table.Column<int>(type: "int", nullable: false),
                    JobFinishFlag = table.Column<bool>(type: "bit", nullable: false),
                    JobRejectFlag = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Later migrations that drop or alter this key must use this exact constraint
                    // name, suffix included.
                    table.PrimaryKey("PK_AppJobQueues36", x => x.Id);
                });
        }
    }
}
