/*
 * Defines one EF Core migration step for PostgreSQL: the up step creates the FiberAccessData table
 * and the down step drops it again. Both steps are private helpers of the partial InitialSchema
 * migration class and act only through the MigrationBuilder they are given, so they share no
 * state.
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
        private void Up_f20240312115858_v0_v0(MigrationBuilder migrationBuilder)
        {
            // Column types map directly to PostgreSQL: Guid becomes uuid, long[] becomes a
            // bigint[] array, and DateTime becomes timestamp with time zone. Each maxLength
            // matches its character varying size, so a 33-character OAuth2Uid does not fit its
            // 32-character column. Only Link, the OAuth2 and scope strings, ReturnUrl,
            // Authorization, Fiber, Endpoints, Display2ServiceURI and UpdatedTstamp accept null.
            // The constraints lambda adds nothing, so the database declares no key, uniqueness
            // rule or foreign key on this table.
            migrationBuilder.CreateTable(
                name: "FiberAccessData",
                columns: table => new
                {
                    Uuid = table.Column<Guid>(type: "uuid", nullable: false),
                    Id = table.Column<long>(type: "bigint", nullable: false),
                    Port = table.Column<int>(type: "integer", nullable: false),
                    MaxSessions = table.Column<int>(type: "integer", nullable: false),
                    Flags = table.Column<int>(type: "integer", nullable: false),
                    Link = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    Server = table.Column<long>(type: "bigint", nullable: false),
                    OAuth2Uid = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    OAuth2Secret = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    ReturnUrl = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    OAuth2Code = table.Column<int>(type: "integer", nullable: false),
                    Authorization = table.Column<long>(type: "bigint", nullable: true),
                    Fiber = table.Column<long>(type: "bigint", nullable: true),
                    Endpoints = table.Column<long[]>(type: "bigint[]", nullable: true),
                    AutoAssignExposedService = table.Column<bool>(type: "boolean", nullable: false),
                    AsteriskHTTPPlugin = table.Column<bool>(type: "boolean", nullable: false),
                    DefaultPermissions = table.Column<long>(type: "bigint", nullable: false),
                    DefaultPermissionsScope = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    Display1ServiceURI = table.Column<long>(type: "bigint", nullable: false),
                    Display2ServiceURI = table.Column<long>(type: "bigint", nullable: true),
                    Asterisk1ServiceURI = table.Column<long>(type: "bigint", nullable: false),
                    Asterisk2ServiceURI = table.Column<long>(type: "bigint", nullable: false),
                    Web1ServiceURI = table.Column<long>(type: "bigint", nullable: false),
                    UpdatedTstamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                });
        }

        /// <inheritdoc />
        private void Down_f20240312115858_v0_v0(MigrationBuilder migrationBuilder)
        {
            // Reverses the up step by dropping the whole table, which discards every stored row
            // along with the schema.
            migrationBuilder.DropTable(
                name: "FiberAccessData");
        }
    }
}
