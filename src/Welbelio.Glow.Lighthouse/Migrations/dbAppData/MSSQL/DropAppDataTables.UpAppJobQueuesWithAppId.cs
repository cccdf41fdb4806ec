/*
 * Adds one SQL Server table, AppJobQueues, to the database schema as a step of the partial
 * migration class. Up_35 only records a CreateTable operation on the migration builder it is
 * given.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_35(MigrationBuilder migrationBuilder)
        {
            // Id is a bigint identity with seed 1 and increment 1, so the first row gets 1, then
            // 2. The three pool and flag columns are non-nullable, while every string column and
            // OutputStreamId may be null. No foreign keys are declared.
            migrationBuilder.CreateTable(
                name: "AppJobQueues",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    AppId = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    Topic = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    Json = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    OutputStreamId = table.Column<long>(type: "bigint", nullable: true),
                    OutputStream = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    ProcessingSource = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    ProcessingPoolId = table.Column<int>(type: "int", nullable: false),
                    PickedByPool = table.Column<bool>(type: "bit", nullable: false),
                    MarkedForTermination = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is named PK_AppJobQueues6 rather than after the table, so any
                    // operation that drops or renames it must use this exact name.
                    table.PrimaryKey("PK_AppJobQueues6", x => x.Id);
                });
        }
    }
}
