/*
 * Adds one table to a SQL Server app-data database through Entity Framework Core migrations, as
 * part of the partial migration class DropAppDataTables. Up_74 creates the
 * AppDataValue_BinaryDataLibrary table with a Guid primary key, and Down_74 drops that same table,
 * so each undoes the other. Both are private helpers that take the caller's MigrationBuilder. They
 * only queue operations on it, and nothing runs against the database until the migration is
 * applied.
 */
#nullable disable

using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_74(MigrationBuilder migrationBuilder)
        {
            // Where a column gives an explicit type string, that string decides its SQL Server
            // type, so ContentA, RelA, PartitionRelA, Columns and Rows become max-sized columns
            // while their maxLength values stay in the model metadata. Every numeric column is NOT
            // NULL except NumberOfWatchdogWarnings and FirstError, so inserts must give a value
            // for each of the others. All string and byte-array columns accept NULL.
            migrationBuilder.CreateTable(
                name: "AppDataValue_BinaryDataLibrary",
                columns: table => new
                {
                    Guid_PrimaryKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    FileSize = table.Column<long>(type: "bigint", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    Priority = table.Column<int>(type: "int", nullable: false),
                    CPUTime = table.Column<int>(type: "int", nullable: false),
                    MemoryUsage = table.Column<int>(type: "int", nullable: false),
                    BinaryTimeOffset = table.Column<long>(type: "bigint", nullable: false),
                    ContentA = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    RelA = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    Threshold = table.Column<int>(type: "int", nullable: false),
                    PartitionRelA = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    PartitionCountA = table.Column<long>(type: "bigint", nullable: false),
                    InstanceA = table.Column<int>(type: "int", nullable: false),
                    InstanceR = table.Column<int>(type: "int", nullable: false),
                    RulesetTimeout = table.Column<int>(type: "int", nullable: false),
                    CPUTimePerTuple = table.Column<int>(type: "int", nullable: false),
                    InNames = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    OutName = table.Column<int>(type: "int", nullable: false),
                    Columns = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    Rows = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    ManagerName = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    ContentType = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    InstanceType = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    Tag = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    NumberOfkeptRunnigEntries = table.Column<long>(type: "bigint", nullable: false),
                    NumberOfWatchdogWarnings = table.Column<long>(type: "bigint", nullable: true),
                    Service = table.Column<long>(type: "bigint", nullable: false),
                    FirstLogMessage = table.Column<long>(type: "bigint", nullable: false),
                    LastLogMessage = table.Column<long>(type: "bigint", nullable: false),
                    FirstError = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The key makes Guid_PrimaryKey unique and non-null, so inserting a second row
                    // with an existing Guid fails.
                    table.PrimaryKey("PK_AppDataValue_BinaryDataLibrary", x => x.Guid_PrimaryKey);
                });
        }

        /// <inheritdoc />
        private void Down_74(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes every row it holds and its primary key, so running
            // Down_74 loses that table's data.
            migrationBuilder.DropTable(
                name: "AppDataValue_BinaryDataLibrary");
        }
    }
}
