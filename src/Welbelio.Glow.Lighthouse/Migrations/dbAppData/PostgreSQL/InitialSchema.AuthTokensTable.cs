/*
 * Creates the PostgreSQL table auth_tokens in Up_164 and removes it in Down_164, as one piece of
 * the partial InitialSchema migration. The two methods mirror each other: one builds the table and
 * the other drops it, sharing nothing but the table name.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// Every column states its PostgreSQL type and nullability outright. Each text column also
        /// has a maxLength equal to its character varying length, so data holds up to 4096
        /// characters and userAgent up to 2048.
        /// </summary>
        private void Up_164(MigrationBuilder migrationBuilder)
        {
            // Columns marked nullable: false reject null. All text columns, group, group2, groups,
            // activate and createdOn accept null. groups maps long[] to a bigint[] array column.
            // The created, expire, lastUsed and lastRefreshed values are stored as bigint, while
            // createdOn is a timestamp with time zone.
            migrationBuilder.CreateTable(
                name: "auth_tokens",
                columns: table => new
                {
                    tokenId = table.Column<Guid>(type: "uuid", nullable: false),
                    personId = table.Column<long>(type: "bigint", nullable: false),
                    instance = table.Column<int>(type: "integer", nullable: false),
                    keyStoreIndex = table.Column<int>(type: "integer", nullable: false),
                    scope = table.Column<int>(type: "integer", nullable: false),
                    data = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    objectGroup = table.Column<long>(type: "bigint", nullable: false),
                    ipAddress = table.Column<string>(type: "character varying(46)", maxLength: 46, nullable: true),
                    lastIpAddress = table.Column<string>(type: "character varying(46)", maxLength: 46, nullable: true),
                    userAgent = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    flags = table.Column<int>(type: "integer", nullable: false),
                    group = table.Column<long>(type: "bigint", nullable: true),
                    group2 = table.Column<long>(type: "bigint", nullable: true),
                    groups = table.Column<long[]>(type: "bigint[]", nullable: true),
                    fiberConnected = table.Column<bool>(type: "boolean", nullable: false),
                    server = table.Column<bool>(type: "boolean", nullable: false),
                    userSession = table.Column<long>(type: "bigint", nullable: false),
                    domain = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    created = table.Column<long>(type: "bigint", nullable: false),
                    activate = table.Column<long>(type: "bigint", nullable: true),
                    expire = table.Column<long>(type: "bigint", nullable: false),
                    lastUsed = table.Column<long>(type: "bigint", nullable: false),
                    lastRefreshed = table.Column<long>(type: "bigint", nullable: false),
                    createdOn = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                });
        }

        /// <summary>
        /// Reverses Up_164 by removing the whole table, which loses every stored token row.
        /// </summary>
        private void Down_164(MigrationBuilder migrationBuilder)
        {
            // The name must match the "auth_tokens" string used in Up_164, or the drop targets a
            // different table.
            migrationBuilder.DropTable(
                name: "auth_tokens");
        }
    }
}
