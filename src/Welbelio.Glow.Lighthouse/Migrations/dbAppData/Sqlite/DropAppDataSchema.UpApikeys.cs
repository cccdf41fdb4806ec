/*
 * Builds one step of the DropAppDataSchema migration for SQLite: Up_189 records a CreateTable
 * operation for "apikeys" on the given MigrationBuilder, listing each column's CLR type, SQLite
 * storage type and nullability, plus a single-column primary key. Nothing touches the database
 * here; the operation runs only when the migration is applied.
 */
#pragma warning disable CS8981, CA1050, CA1707, CA1724, SYSLIB1045, CA1861, CA1861, IDE0060, RCS1213, IDE1006, CS8602
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_189(MigrationBuilder migrationBuilder)
        {
            // SQLite has only a few storage classes, so Guid and DateTime columns map to TEXT,
            // while bool, int and long columns map to INTEGER. For example, Disabled is stored as
            // 0 or 1. The maxLength values reach the EF model, but SQLite does not enforce TEXT
            // lengths. Columns marked nullable: false become NOT NULL, so an insert that leaves
            // any of them out fails.
            migrationBuilder.CreateTable(
                name: "apikeys",
                columns: table => new
                {
                    idApiKeys = table.Column<Guid>(type: "TEXT", nullable: false),
                    Created_By = table.Column<long>(type: "INTEGER", nullable: false),
                    Modified_By = table.Column<int>(type: "INTEGER", nullable: false),
                    _RowVer_ = table.Column<int>(type: "INTEGER", nullable: false),
                    KeyType = table.Column<int>(type: "INTEGER", nullable: false),
                    Key = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    CreationDate = table.Column<long>(type: "INTEGER", nullable: false),
                    AllowedIPAddresses = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    DisallowedIPAddresses = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    AllowedEndpoints = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    UsageCount = table.Column<int>(type: "INTEGER", nullable: false),
                    MaximumUsageCount = table.Column<long>(type: "INTEGER", nullable: true),
                    Expiration = table.Column<long>(type: "INTEGER", nullable: true),
                    Comment = table.Column<string>(type: "TEXT", nullable: true),
                    Disabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    Deleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeletedBy = table.Column<long>(type: "INTEGER", nullable: false),
                    DeletedComment = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    AddedToWhitelistAt = table.Column<long>(type: "INTEGER", nullable: false),
                    AddedToWhitelistBy = table.Column<long>(type: "INTEGER", nullable: true),
                    LastUsageAt = table.Column<long>(type: "INTEGER", nullable: false),
                    LastUsageTime = table.Column<long>(type: "INTEGER", nullable: false),
                    LastUsedPort = table.Column<long>(type: "INTEGER", nullable: false),
                    LastUse = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // idApiKeys is TEXT rather than INTEGER, so it is not a rowid alias; SQLite
                    // backs the key with its own unique index. Inserting a second row with the
                    // same Guid is rejected.
                    table.PrimaryKey("PK_apikeys", x => x.idApiKeys);
                });
        }
    }
}
