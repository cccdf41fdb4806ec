/*
 * Creates and removes one SQLite table for this migration. Up_178 builds
 * dbAppDataSchemaModel_rgx_registry with an autoincrementing integer key plus service state, count
 * and key columns, and Down_178 drops it again. Both are private members of the partial migration
 * class, so they run only when other code of that class calls them.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_178(MigrationBuilder migrationBuilder)
        {
            // SQLite has no native Guid or bool type, so service_uuid is stored as TEXT and online
            // as INTEGER. The maxLength values are kept in the model, but SQLite does not enforce
            // them on these plain TEXT and BLOB columns. Only the string and byte[] columns are
            // nullable.
            migrationBuilder.CreateTable(
                name: "dbAppDataSchemaModel_rgx_registry",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    service_uuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    instance_uid = table.Column<int>(type: "INTEGER", nullable: false),
                    domain_uid = table.Column<int>(type: "INTEGER", nullable: false),
                    online = table.Column<bool>(type: "INTEGER", nullable: false),
                    connectivity = table.Column<int>(type: "INTEGER", nullable: false),
                    service_state = table.Column<int>(type: "INTEGER", nullable: false),
                    tenant_uid = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    service_health_state = table.Column<int>(type: "INTEGER", nullable: false),
                    last_update = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    service_scale = table.Column<int>(type: "INTEGER", nullable: false),
                    const_domain_uuid = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    const_service_uuid = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    const_client_public_key_der = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    const_service_public_key_der = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    service_errors = table.Column<int>(type: "INTEGER", nullable: false),
                    service_log_count = table.Column<long>(type: "INTEGER", nullable: false),
                    service_log_size = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The Autoincrement annotation on id works because id is the single-column
                    // INTEGER primary key. With it, SQLite never reuses the id of a deleted row.
                    table.PrimaryKey("PK_dbAppDataSchemaModel_rgx_registry", x => x.id);
                });
        }

        /// <inheritdoc />
        private void Down_178(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every row it holds. The name must match the one given in
            // Up_178.
            migrationBuilder.DropTable(
                name: "dbAppDataSchemaModel_rgx_registry");
        }
    }
}
