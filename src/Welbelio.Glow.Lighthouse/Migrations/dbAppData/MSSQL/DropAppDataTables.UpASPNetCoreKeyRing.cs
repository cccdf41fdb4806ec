/*
 * Creates the SQL Server table ASPNetCore_KeyRing as one step of the DropAppDataTables migration.
 * The private Up_205 method receives the MigrationBuilder and queues a single CreateTable
 * operation on it. The table holds certificate text, a private key, binary certificate and key
 * blobs, and activation and expiration values, each row keyed by an identity column.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_205(MigrationBuilder migrationBuilder)
        {
            // The id column is an identity starting at 1 and increasing by 1, so inserts leave it
            // to the database. Only the string and byte[] columns allow NULL. The four max-typed
            // columns carry maxLength values (262144 characters, 16777216 bytes), but their SQL
            // types stay nvarchar(max) and varbinary(max).
            migrationBuilder.CreateTable(
                name: "ASPNetCore_KeyRing",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    launch_pad_id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    creation_date = table.Column<int>(type: "int", nullable: false),
                    updating_date = table.Column<int>(type: "int", nullable: false),
                    updated = table.Column<bool>(type: "bit", nullable: false),
                    update_count = table.Column<int>(type: "int", nullable: false),
                    table_version = table.Column<int>(type: "int", nullable: false),
                    auto_increment = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    name = table.Column<int>(type: "int", nullable: false),
                    NameId = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    StatusId = table.Column<int>(type: "int", nullable: false),
                    cert_private_key = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    cert_path = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    cert = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    key = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    status = table.Column<int>(type: "int", nullable: false),
                    activation_date = table.Column<long>(type: "bigint", nullable: false),
                    expiration_date = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key covers only id. This step adds no unique constraint or index
                    // on launch_pad_id, name or NameId.
                    table.PrimaryKey("PK_ASPNetCore_KeyRing", x => x.id);
                });
        }
    }
}
