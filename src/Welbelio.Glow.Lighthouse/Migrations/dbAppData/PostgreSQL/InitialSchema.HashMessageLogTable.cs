/*
 * Adds a HashMessageLog table to a PostgreSQL database as one step of an Entity Framework Core
 * migration spread over partial class files. Up_152 creates the table and Down_152 drops it, so
 * each undoes the other. Both add operations to the MigrationBuilder they receive instead of
 * running SQL themselves.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_152(MigrationBuilder migrationBuilder)
        {
            // Column types use PostgreSQL names; each string column states its length twice, as
            // varchar(n) and as maxLength, and longer values are rejected by the database. Columns
            // with nullable false must be given a value on insert, while source_server,
            // source_client, vector, targets, the strings and saveToDatabaseTimestamp may be left
            // null. targets is a bigint array, so one row can hold several values in that column.
            migrationBuilder.CreateTable(
                name: "HashMessageLog",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    firstReceive = table.Column<long>(type: "bigint", nullable: false),
                    receptionCount = table.Column<int>(type: "integer", nullable: false),
                    version = table.Column<int>(type: "integer", nullable: false),
                    type = table.Column<int>(type: "integer", nullable: false),
                    checksum = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    uid = table.Column<long>(type: "bigint", nullable: false),
                    packetType = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    messageType = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    source_ipAddress = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    source_port = table.Column<int>(type: "integer", nullable: false),
                    source_server = table.Column<long>(type: "bigint", nullable: true),
                    source_client = table.Column<long>(type: "bigint", nullable: true),
                    targets = table.Column<long[]>(type: "bigint[]", nullable: true),
                    locked = table.Column<bool>(type: "boolean", nullable: false),
                    optional = table.Column<bool>(type: "boolean", nullable: false),
                    err_type = table.Column<long>(type: "bigint", nullable: false),
                    err_message = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    algorithm = table.Column<long>(type: "bigint", nullable: false),
                    vector = table.Column<long>(type: "bigint", nullable: true),
                    checksumAlgorithm = table.Column<long>(type: "bigint", nullable: false),
                    checksumVector = table.Column<long>(type: "bigint", nullable: false),
                    signerServerUID = table.Column<long>(type: "bigint", nullable: false),
                    saveToDatabaseTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    // The uuid id column is the only key, so every row needs a distinct Guid; no
                    // other index or unique constraint is declared.
                    table.PrimaryKey("PK_HashMessageLog", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_152(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every row it holds, so running this step discards
            // all logged data.
            migrationBuilder.DropTable(
                name: "HashMessageLog");
        }
    }
}
