/*
 * Adds the "ids" table to the database schema as one step of the partial InitialSchema migration.
 * The table holds a generated bigint id, a uuid object_reference, several integer reference
 * columns, nullable request text such as IP address, headers and cookies, and two nullable binary
 * payloads, each with its own size column, plus a bigint t_create. Every non-string, non-binary
 * column is NOT NULL, so inserts must supply a value for each or rely on the identity default for
 * id.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_185(MigrationBuilder migrationBuilder)
        {
            // The bytea type strings carry no length, so the 16777216 maxLength on blob and zblob
            // stays in the EF model and is not part of the column definition; blob_size is integer
            // while zblob_size is bigint.
            migrationBuilder.CreateTable(
                name: "ids",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    object_reference = table.Column<Guid>(type: "uuid", nullable: false),
                    id_internal_user = table.Column<int>(type: "integer", nullable: false),
                    id_application = table.Column<int>(type: "integer", nullable: false),
                    app_request = table.Column<bool>(type: "boolean", nullable: false),
                    id_application_request = table.Column<int>(type: "integer", nullable: false),
                    current_limit = table.Column<int>(type: "integer", nullable: false),
                    ip_address = table.Column<string>(type: "character varying(46)", maxLength: 46, nullable: true),
                    id_device = table.Column<int>(type: "integer", nullable: false),
                    id_requesting_device = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    id_default_profile = table.Column<int>(type: "integer", nullable: false),
                    headers = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    cookies = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    blob = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    zblob = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    blob_size = table.Column<int>(type: "integer", nullable: false),
                    zblob_size = table.Column<long>(type: "bigint", nullable: false),
                    t_create = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The key is object_reference, not id, so id is only an identity column with
                    // no uniqueness constraint; IdentityByDefault also lets an insert supply its
                    // own id value.
                    table.PrimaryKey("pk_ids", x => x.object_reference);
                });
        }
    }
}
