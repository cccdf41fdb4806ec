/*
 * Adds one step of the SQLite schema migration by queuing creation of the t_backups table on the
 * MigrationBuilder passed in. Up_81 is a private helper on the partial migration class; it returns
 * nothing, so its only effect is the table operation it adds to that builder, which EF Core runs
 * when the migration that calls it is applied.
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
        private void Up_81(MigrationBuilder migrationBuilder)
        {
            // Each CLR type maps to an SQLite storage type: Guid to TEXT, int and long to INTEGER,
            // string to TEXT, and byte[] to BLOB. Among the numeric columns, only value13 and
            // value17 are nullable; BackupId and every other int or long column is non-nullable,
            // so each row must supply those values. Every string and byte-array column accepts
            // NULL. The largest limits are 262144 characters for value6 and value7, and 16777216
            // bytes for protocol and signature. The constraints callback is empty, so this call
            // declares no keys or indexes of its own.
            migrationBuilder.CreateTable(
                name: "t_backups",
                columns: table => new
                {
                    BackupId = table.Column<Guid>(type: "TEXT", nullable: false),
                    fileSize = table.Column<long>(type: "INTEGER", nullable: false),
                    maxRetries = table.Column<int>(type: "INTEGER", nullable: false),
                    retries = table.Column<int>(type: "INTEGER", nullable: false),
                    state = table.Column<int>(type: "INTEGER", nullable: false),
                    status = table.Column<int>(type: "INTEGER", nullable: false),
                    fileLength = table.Column<long>(type: "INTEGER", nullable: false),
                    uri = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    protocol = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    percentage = table.Column<int>(type: "INTEGER", nullable: false),
                    signature = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    value18 = table.Column<long>(type: "INTEGER", nullable: false),
                    value1 = table.Column<int>(type: "INTEGER", nullable: false),
                    value2 = table.Column<int>(type: "INTEGER", nullable: false),
                    value3 = table.Column<int>(type: "INTEGER", nullable: false),
                    value4 = table.Column<int>(type: "INTEGER", nullable: false),
                    value5 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    totalParts = table.Column<int>(type: "INTEGER", nullable: false),
                    value6 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    value7 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    value8 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    value9 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    value10 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    value11 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    value12 = table.Column<long>(type: "INTEGER", nullable: false),
                    value13 = table.Column<long>(type: "INTEGER", nullable: true),
                    value14 = table.Column<long>(type: "INTEGER", nullable: false),
                    value15 = table.Column<long>(type: "INTEGER", nullable: false),
                    value16 = table.Column<long>(type: "INTEGER", nullable: false),
                    value17 = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {});
        }
    }
}
