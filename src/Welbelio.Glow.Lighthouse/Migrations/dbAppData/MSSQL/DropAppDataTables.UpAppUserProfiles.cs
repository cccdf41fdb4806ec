/*
 * Builds the SQL Server table AppUserProfiles inside a partial Entity Framework Core migration
 * class, through the private step Up_245. The step declares every column with an explicit store
 * type and nullability, then adds a single-column primary key.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_245(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column with seed 1 and increment 1, so the database numbers rows
            // 1, 2, 3 and inserts must not supply it. No defaults are declared, so every
            // non-nullable column needs a value on insert. The explicit nvarchar(max) and
            // varbinary(max) types set the SQL column, so the larger maxLength figures are not
            // limits the database itself enforces.
            migrationBuilder.CreateTable(
                name: "AppUserProfiles",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    uuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    iamuserid = table.Column<int>(type: "int", nullable: false),
                    appinstance = table.Column<int>(type: "int", nullable: false),
                    has_saved_password = table.Column<bool>(type: "bit", nullable: false),
                    lastconnection_time = table.Column<int>(type: "int", nullable: false),
                    lastdisconnection_time = table.Column<int>(type: "int", nullable: false),
                    last_address = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    connection_status = table.Column<int>(type: "int", nullable: false),
                    rsa_public = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    dashboard = table.Column<int>(type: "int", nullable: false),
                    language = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    temperature_system = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    user_settings = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    configuration = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    last_access_scope_id = table.Column<int>(type: "int", nullable: false),
                    allocated_storage_mbs = table.Column<long>(type: "bigint", nullable: false),
                    used_storage = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key makes Id unique and, by SQL Server's default, the clustered
                    // index. The uuid column has no unique constraint here.
                    table.PrimaryKey("PK_AppUserProfiles", x => x.Id);
                });
        }
    }
}
