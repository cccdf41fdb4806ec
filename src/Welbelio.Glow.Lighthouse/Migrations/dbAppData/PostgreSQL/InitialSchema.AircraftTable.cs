/*
 * Creates and removes the PostgreSQL "aircraft" table as one piece of the partial InitialSchema
 * migration: Up_221 creates the table with its columns and primary key, and Down_221 drops it.
 * Both methods are private and use the MigrationBuilder they are handed, so they run only when
 * other code in the class calls them.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_221(MigrationBuilder migrationBuilder)
        {
            // The id column is an identity-by-default column, so PostgreSQL generates a value when
            // an insert leaves id out but still accepts an explicit one. The character varying(n)
            // columns reject longer strings. The bytea columns carry no length in their type, so
            // their 16777216 maxLength is recorded only in the EF model and is not enforced by the
            // database.
            migrationBuilder.CreateTable(
                name: "aircraft",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    master_key = table.Column<Guid>(type: "uuid", nullable: false),
                    port_in = table.Column<int>(type: "integer", nullable: false),
                    port_out = table.Column<int>(type: "integer", nullable: false),
                    http_api = table.Column<bool>(type: "boolean", nullable: false),
                    http_port = table.Column<int>(type: "integer", nullable: false),
                    http_port_tls = table.Column<int>(type: "integer", nullable: false),
                    name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    bridge_release = table.Column<int>(type: "integer", nullable: false),
                    ssl_key = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    fingerprint = table.Column<int>(type: "integer", nullable: false),
                    glow_api_cert = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    ssl_cert = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    glow_api_key = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    glow_api_cert_hash = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    glow_api_cert_info = table.Column<int>(type: "integer", nullable: false),
                    glow_storage = table.Column<long>(type: "bigint", nullable: false),
                    s3_api_storage = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key PK_aircraft on id is the only constraint here, so the other
                    // columns, including master_key, are not declared unique.
                    table.PrimaryKey("PK_aircraft", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_221(MigrationBuilder migrationBuilder)
        {
            // Reverses Up_221, and dropping the table deletes every stored row along with its
            // primary key.
            migrationBuilder.DropTable(
                name: "aircraft");
        }
    }
}
