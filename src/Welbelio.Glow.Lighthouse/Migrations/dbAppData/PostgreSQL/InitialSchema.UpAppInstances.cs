/*
 * Creates the PostgreSQL table AppInstances as one step of the InitialSchema migration's forward
 * path. Up_263 takes the MigrationBuilder it is given and records a single CreateTable operation
 * on it. That operation holds the column definitions and a primary key on ID.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_263(MigrationBuilder migrationBuilder)
        {
            // Each column maps a CLR type to an explicit PostgreSQL type. Columns marked nullable:
            // false become NOT NULL, so inserts must supply them. Strings with maxLength become
            // character varying(n), and PostgreSQL rejects longer values; for example, a
            // 33-character ApplicationName fails against varchar(32). StartGroupIDs stores a
            // long[] as a native bigint[] array rather than a separate table. LastContact uses
            // timestamp with time zone and may be null.
            migrationBuilder.CreateTable(
                name: "AppInstances",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uuid", nullable: false),
                    GlowVersion = table.Column<long>(type: "bigint", nullable: false),
                    PortRangeMin = table.Column<int>(type: "integer", nullable: false),
                    PortRangeMax = table.Column<int>(type: "integer", nullable: false),
                    LastPortAllocated = table.Column<int>(type: "integer", nullable: false),
                    SocketType = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    LastDeployment = table.Column<long>(type: "bigint", nullable: false),
                    ApplicationName = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    InstanceID = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    AssemblyPath = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    APIVersion = table.Column<int>(type: "integer", nullable: false),
                    StartupTimeoutInSeconds = table.Column<long>(type: "bigint", nullable: true),
                    ShutdownTimeoutInSeconds = table.Column<long>(type: "bigint", nullable: true),
                    StartGroupIDs = table.Column<long[]>(type: "bigint[]", nullable: true),
                    Online = table.Column<bool>(type: "boolean", nullable: false),
                    ShouldTerminate = table.Column<bool>(type: "boolean", nullable: false),
                    MaximumMemoryMB = table.Column<long>(type: "bigint", nullable: false),
                    EnvironmentDataSource = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    EnvironmentDatabaseName = table.Column<long>(type: "bigint", nullable: false),
                    EnvironmentUsername = table.Column<long>(type: "bigint", nullable: true),
                    EnvironmentRequestHandlerDeadlockTimeout = table.Column<long>(type: "bigint", nullable: false),
                    EnvironmentMessageOutputDeadlockTimeout = table.Column<long>(type: "bigint", nullable: false),
                    EnvironmentDatabaseCommandTimeout = table.Column<long>(type: "bigint", nullable: false),
                    LastContact = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key on the uuid column ID is named PK_AppInstances, and it
                    // rejects duplicate IDs. No database default is set for ID, so every insert
                    // must provide the value itself.
                    table.PrimaryKey("PK_AppInstances", x => x.ID);
                });
        }
    }
}
