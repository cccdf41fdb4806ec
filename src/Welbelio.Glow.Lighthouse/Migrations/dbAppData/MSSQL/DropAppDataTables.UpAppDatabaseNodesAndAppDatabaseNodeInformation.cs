/*
 * Builds two SQL Server tables inside one step of the DropAppDataTables migration: a per-node
 * table of status, counters, text fields and binary blobs keyed by a GUID, and a smaller table of
 * resource readings keyed by node GUID. Up_77 is private, so it runs only when other code in the
 * partial class calls it. Neither table declares a foreign key to the other, so the order of the
 * two CreateTable calls does not matter, and the database does not check that a nodeid in the
 * second table exists in the first.
 */
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_77(MigrationBuilder migrationBuilder)
        {
            // Every non-nullable column here has no default, so inserts must supply a value for
            // each of them. The nullable columns (cron, channel_info, core_version, the text
            // fields, disk_writes and last_disk_writes) may be left out. The maxLength values
            // shape EF Core's model metadata, while the type strings set the SQL column types; for
            // example, the varbinary(max) columns carry a model limit of 16777216 bytes, which is
            // 16 MiB.
            migrationBuilder.CreateTable(
                name: "AppDatabase_Nodes",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    time = table.Column<long>(type: "bigint", nullable: false),
                    status = table.Column<int>(type: "int", nullable: false),
                    type = table.Column<int>(type: "int", nullable: false),
                    file_descriptors = table.Column<int>(type: "int", nullable: false),
                    threads = table.Column<int>(type: "int", nullable: false),
                    status_string = table.Column<long>(type: "bigint", nullable: false),
                    cron = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    channel_info = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    module_version = table.Column<int>(type: "int", nullable: false),
                    core_version = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    dispatched_commands = table.Column<long>(type: "bigint", nullable: false),
                    dispatched_frames = table.Column<int>(type: "int", nullable: false),
                    dispatched_nes = table.Column<int>(type: "int", nullable: false),
                    received_frames = table.Column<int>(type: "int", nullable: false),
                    received_nes = table.Column<int>(type: "int", nullable: false),
                    event_log = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    last_execution = table.Column<int>(type: "int", nullable: false),
                    notes = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    options = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    platform = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    platform_version = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    common_name = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    mac_address = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    disk_reads = table.Column<long>(type: "bigint", nullable: false),
                    disk_writes = table.Column<long>(type: "bigint", nullable: true),
                    bytes_read = table.Column<long>(type: "bigint", nullable: false),
                    bytes_written = table.Column<long>(type: "bigint", nullable: false),
                    last_disk_reads = table.Column<long>(type: "bigint", nullable: false),
                    last_disk_writes = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the id GUID alone, so inserting a second row with the same id
                    // fails with a key violation.
                    table.PrimaryKey("PK_AppDatabase_Nodes", x => x.id);
                });

            // Unlike the nodes table, event_log here is not nullable, so every row needs a value
            // for it, even an empty string. The core_version column is an int here, while the
            // nodes table stores a column of the same name as varbinary.
            migrationBuilder.CreateTable(
                name: "AppDatabase_NodeInformation",
                columns: table => new
                {
                    nodeid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    memory = table.Column<long>(type: "bigint", nullable: false),
                    time = table.Column<long>(type: "bigint", nullable: false),
                    memory_percent = table.Column<int>(type: "int", nullable: false),
                    disk_space = table.Column<long>(type: "bigint", nullable: true),
                    free_disk_space = table.Column<long>(type: "bigint", nullable: true),
                    cpu = table.Column<int>(type: "int", nullable: false),
                    core_version = table.Column<int>(type: "int", nullable: false),
                    event_log = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    // The key is nodeid alone and does not include time, so the table holds at
                    // most one reading per node. A second reading for the same node with a new
                    // time must update the existing row, since inserting it would break the key.
                    table.PrimaryKey("PK_AppDatabase_NodeInformation", x => x.nodeid);
                });
        }
    }
}
