/*
 * Defines a matching pair of schema steps for the SQLite application database: Up_205 creates the
 * applicationModel table and Down_205 removes it again. Both methods only queue operations on the
 * MigrationBuilder they receive, so nothing touches the database until Entity Framework Core
 * executes that builder.
 */
using System;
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
        private void Up_205(MigrationBuilder migrationBuilder)
        {
            // SQLite stores the Guid key and the nullable DateTime lastupdate as TEXT and stores
            // bool, int and long as INTEGER. The maxLength values are Entity Framework model
            // metadata, because SQLite does not enforce lengths on TEXT columns. Columns marked
            // nullable: false need a value on every insert.
            migrationBuilder.CreateTable(
                name: "applicationModel",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    firstsetupVersion = table.Column<long>(type: "INTEGER", nullable: false),
                    LastSetup = table.Column<int>(type: "INTEGER", nullable: false),
                    SetupNow = table.Column<int>(type: "INTEGER", nullable: false),
                    version = table.Column<int>(type: "INTEGER", nullable: false),
                    applicationInstanceId = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    lastInstall = table.Column<long>(type: "INTEGER", nullable: false),
                    status = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    JWTkey = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    JWTissuer = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    backupIntervalDays = table.Column<int>(type: "INTEGER", nullable: false),
                    nextBackup = table.Column<long>(type: "INTEGER", nullable: true),
                    pc_onetime_key_string_time = table.Column<long>(type: "INTEGER", nullable: true),
                    pc_onetime_key_string = table.Column<string>(type: "TEXT", nullable: true),
                    pc_onetime_key = table.Column<bool>(type: "INTEGER", nullable: false),
                    do_ssl_cert_update = table.Column<bool>(type: "INTEGER", nullable: false),
                    updated = table.Column<long>(type: "INTEGER", nullable: false),
                    JWTaudience = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    created = table.Column<long>(type: "INTEGER", nullable: false),
                    deleted = table.Column<long>(type: "INTEGER", nullable: true),
                    lastBackup = table.Column<long>(type: "INTEGER", nullable: false),
                    lastCleanup = table.Column<long>(type: "INTEGER", nullable: false),
                    lastSslCertUpdate = table.Column<long>(type: "INTEGER", nullable: false),
                    lastupdate = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Because the Guid Id is stored as TEXT, this primary key compares key values
                    // by their text form.
                    table.PrimaryKey("PK_applicationModel", x => x.Id);
                });
        }

        /// <inheritdoc />
        private void Down_205(MigrationBuilder migrationBuilder)
        {
            // This is the inverse of Up_205. Dropping the table also deletes every row, so rolling
            // back loses the stored application data.
            migrationBuilder.DropTable(
                name: "applicationModel");
        }
    }
}
