/*
 * Creates the PostgreSQL table agent_approval_request as one step of the InitialSchema migration,
 * with columns for an agent request's timestamps, status, host details, key and resource figures.
 * Up_61 is private, so it runs only when another member of the InitialSchema class calls it. It
 * only builds the table and adds no indexes beyond the primary key.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_61(MigrationBuilder migrationBuilder)
        {
            // Each column of a C# value type is non-null except timestampRetry and
            // timestampAccepted2, so inserts must supply every other numeric value. PostgreSQL
            // enforces the character varying(n) limits and rejects longer strings. The bytea
            // columns have no length in their SQL type, so their 16777216-byte (2^24, 16 MiB)
            // maxLength is only EF model metadata and not a database check. Timestamp columns mix
            // 32-bit integer and 64-bit bigint, so their value ranges differ.
            migrationBuilder.CreateTable(
                name: "agent_approval_request",
                columns: table => new
                {
                    inuuid = table.Column<Guid>(type: "uuid", nullable: false),
                    version = table.Column<long>(type: "bigint", nullable: false),
                    timestamp = table.Column<int>(type: "integer", nullable: false),
                    expire = table.Column<int>(type: "integer", nullable: false),
                    status = table.Column<int>(type: "integer", nullable: false),
                    timestampAccepted = table.Column<int>(type: "integer", nullable: false),
                    agent = table.Column<long>(type: "bigint", nullable: false),
                    hostname = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    publicKey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    timestampLastUpdate = table.Column<int>(type: "integer", nullable: false),
                    photonsGeneralData = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    timestampPhotonsGeneralDataApplied = table.Column<long>(type: "bigint", nullable: false),
                    cpu = table.Column<int>(type: "integer", nullable: false),
                    numberOfCores = table.Column<int>(type: "integer", nullable: false),
                    numberOfProcessors = table.Column<int>(type: "integer", nullable: false),
                    memorySize = table.Column<int>(type: "integer", nullable: false),
                    cpuUsage = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    ram = table.Column<int>(type: "integer", nullable: false),
                    ramTotal = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    ramUsage = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    systemDrivesUsage = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    userDrivesUsage = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    drives = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    timestampReceived = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    timestampRejected = table.Column<long>(type: "bigint", nullable: false),
                    timestampRetry = table.Column<long>(type: "bigint", nullable: true),
                    timestampCompleted = table.Column<long>(type: "bigint", nullable: false),
                    timestampArchived = table.Column<long>(type: "bigint", nullable: false),
                    timestampUpdated = table.Column<long>(type: "bigint", nullable: false),
                    timestampAccepted2 = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the pair (inuuid, version), so one inuuid can hold many rows that
                    // differ by version, and only an exact duplicate pair is rejected. Because
                    // inuuid comes first in the key's index, lookups by inuuid alone can also use
                    // it.
                    table.PrimaryKey("PK_agent_approval_request", x => new { x.inuuid, x.version });
                });
        }
    }
}
