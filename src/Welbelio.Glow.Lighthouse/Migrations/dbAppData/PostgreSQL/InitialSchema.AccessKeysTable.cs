/*
 * Defines the PostgreSQL `accessKeys` table as two private steps of the partial `InitialSchema`
 * migration: `Up_117` creates the table and `Down_117` drops it again. The columns hold access key
 * records, with owner ids, timing values, salts and IVs, and a set of state and flag integers.
 * Since `Down_117` removes only what `Up_117` adds, the two methods need to run as an inverse
 * pair.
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
        private void Up_117(MigrationBuilder migrationBuilder)
        {
            // Integer and bigint columns are `NOT NULL`, so inserts must supply them, except
            // `salt2` and `expiration_timestamp`, which may be null. PostgreSQL enforces the
            // `character varying(n)` limits: for example, an 1100-character `restricted_ips` value
            // is rejected because its limit is 1024. The `bytea` type takes no length in
            // PostgreSQL, so the 16777216 `maxLength` on `accessKey` and `accessSecretIV` lives
            // only in the EF model.
            migrationBuilder.CreateTable(
                name: "accessKeys",
                columns: table => new
                {
                    accessKey_id = table.Column<Guid>(type: "uuid", nullable: false),
                    version = table.Column<long>(type: "bigint", nullable: false),
                    customer_id = table.Column<int>(type: "integer", nullable: false),
                    client_id = table.Column<int>(type: "integer", nullable: false),
                    appInstance_id = table.Column<int>(type: "integer", nullable: false),
                    createdBy_user_id = table.Column<int>(type: "integer", nullable: false),
                    timestamp = table.Column<long>(type: "bigint", nullable: false),
                    display_name = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    accessKey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    accessSecret = table.Column<int>(type: "integer", nullable: false),
                    accessSecretIV = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    salt = table.Column<long>(type: "bigint", nullable: false),
                    role = table.Column<int>(type: "integer", nullable: false),
                    inactive = table.Column<int>(type: "integer", nullable: false),
                    flags = table.Column<int>(type: "integer", nullable: false),
                    state = table.Column<int>(type: "integer", nullable: false),
                    restricted_ips = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    defaultContext = table.Column<int>(type: "integer", nullable: false),
                    accessSecretSecret = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    accessKeyKey = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    keyIV = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    saltIV = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    header = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    footer = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    salt1 = table.Column<long>(type: "bigint", nullable: false),
                    salt2 = table.Column<long>(type: "bigint", nullable: true),
                    salt3 = table.Column<long>(type: "bigint", nullable: false),
                    salt4 = table.Column<long>(type: "bigint", nullable: false),
                    salt5 = table.Column<long>(type: "bigint", nullable: false),
                    expiration_timestamp = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The uuid `accessKey_id` is the only key declared here, so a second row with
                    // the same id fails. `customer_id`, `client_id` and the other ids get no
                    // foreign key or index from this table definition.
                    table.PrimaryKey("PK_accessKeys", x => x.accessKey_id);
                });
        }

        /// <inheritdoc />
        private void Down_117(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes all its rows. Without `IF EXISTS`, this fails if
            // `accessKeys` is already gone.
            migrationBuilder.DropTable(
                name: "accessKeys");
        }
    }
}
