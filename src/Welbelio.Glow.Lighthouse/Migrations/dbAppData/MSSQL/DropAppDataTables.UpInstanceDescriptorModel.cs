/*
 * Creates the SQL Server table InstanceDescriptorModel as one step of the DropAppDataTables
 * migration, in a private helper of the partial migration class. The helper only adds the table
 * and its columns through the MigrationBuilder passed to it, and returns nothing.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_171(MigrationBuilder migrationBuilder)
        {
            // Each column's explicit SQL type decides the database column, so LogsFolder and
            // Properties are stored as unbounded nvarchar(max), while Status and StatusCode are
            // capped at 32 characters. Columns with nullable false must receive a value on every
            // insert. Default_PlatformTable_DBSize, XfrAge, DuplicateLogsCheckSeconds and
            // ReportedTime accept NULL, but the other size, port, age and bit columns do not.
            // ReportedTime uses datetime2, and Reboot and InitCompleted map bool to bit.
            migrationBuilder.CreateTable(
                name: "InstanceDescriptorModel",
                columns: table => new
                {
                    IID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AppVersion = table.Column<long>(type: "bigint", nullable: false),
                    HTTPPort = table.Column<int>(type: "int", nullable: false),
                    HTTPSPort = table.Column<int>(type: "int", nullable: false),
                    KCPort = table.Column<int>(type: "int", nullable: false),
                    LogsFolder = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    SocketsSince = table.Column<long>(type: "bigint", nullable: false),
                    Status = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    StatusCode = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    StatusDescription = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    LogAge = table.Column<int>(type: "int", nullable: false),
                    XfrAge = table.Column<long>(type: "bigint", nullable: true),
                    DuplicateLogsCheckSeconds = table.Column<long>(type: "bigint", nullable: true),
                    Properties = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Reboot = table.Column<bool>(type: "bit", nullable: false),
                    InitCompleted = table.Column<bool>(type: "bit", nullable: false),
                    FirstStartup = table.Column<long>(type: "bigint", nullable: false),
                    GlowProtocol = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    AppDataDBSize = table.Column<long>(type: "bigint", nullable: false),
                    Default_PlatformTable_DBSize = table.Column<long>(type: "bigint", nullable: true),
                    Default_Metrics_DBSize = table.Column<long>(type: "bigint", nullable: false),
                    Default_Logs_DBSize = table.Column<long>(type: "bigint", nullable: false),
                    Total_Kaleidoscope_DBSize = table.Column<long>(type: "bigint", nullable: false),
                    ReportedTime = table.Column<DateTime>(type: "datetime2", nullable: true)
                });
        }
    }
}
