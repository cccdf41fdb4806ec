/*
 * Builds the SQL Server table CashedData as one step of the partial DropAppDataTables migration,
 * with a non-null uniqueidentifier key and a mix of numeric, text and binary columns. Up_87 is
 * private, so it runs only when other code inside DropAppDataTables calls it with that migration's
 * MigrationBuilder. It only creates the table and its key; it adds no rows, indexes or foreign
 * keys.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    /// <inheritdoc />
    private void Up_87(MigrationBuilder migrationBuilder)
    {
        // Each column pairs an explicit store type with EF metadata. Where the type is
        // nvarchar(max) or varbinary(max), the database column is unbounded, and the maxLength
        // given (for example 262144 for workspaces, 16777216 for lifeCycle) is recorded only in
        // EF's model. Columns with a fixed length such as nvarchar(32) are limited by SQL Server
        // itself, so a 33-character tokenRS is rejected. Columns marked nullable: false have no
        // default here, so every insert must give them a value.
        migrationBuilder.CreateTable(
            name: "CashedData",
            columns: table => new
            {
                id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                p = table.Column<long>(type: "bigint", nullable: false),
                year = table.Column<int>(type: "int", nullable: false),
                month = table.Column<int>(type: "int", nullable: false),
                day = table.Column<int>(type: "int", nullable: false),
                hour = table.Column<int>(type: "int", nullable: false),
                moment = table.Column<long>(type: "bigint", nullable: false),
                token = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                lifeCycle = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                keyValuePairs = table.Column<int>(type: "int", nullable: false),
                sharedSecretData = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                publicKey = table.Column<long>(type: "bigint", nullable: false),
                privateKey = table.Column<int>(type: "int", nullable: false),
                administratorCredentials = table.Column<int>(type: "int", nullable: false),
                parameters = table.Column<int>(type: "int", nullable: false),
                executable = table.Column<int>(type: "int", nullable: false),
                localIP = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                userGroups = table.Column<int>(type: "int", nullable: false),
                workspaces = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                tenants = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                primaryKeyProtectorToken = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                tokenRS = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                elements = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                executablePath = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                makeApplicationPoolAutoStartVal = table.Column<long>(type: "bigint", nullable: false),
                domainQuotaLimit_app = table.Column<long>(type: "bigint", nullable: true),
                domainQuotaLimit_data = table.Column<long>(type: "bigint", nullable: false),
                userQuotaLimit_app = table.Column<long>(type: "bigint", nullable: false),
                userQuotaLimit_data = table.Column<long>(type: "bigint", nullable: false),
                userGroupQuotaLimit_app = table.Column<long>(type: "bigint", nullable: true)
            },
            constraints: table =>
            {
                // The key is named PK_CashedData and covers only id, so two rows with the same
                // Guid cannot both be stored.
                table.PrimaryKey("PK_CashedData", x => x.id);
            });
    }
}
