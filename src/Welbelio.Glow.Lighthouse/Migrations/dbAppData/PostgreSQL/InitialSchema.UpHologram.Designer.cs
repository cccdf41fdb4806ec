#pragma warning disable IDE1006 // Naming Styles

using Welbelio.Glow.Lighthouse.AppDataDatabase;
using EFCoreSecondLevelCacheInterceptor;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_25D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "hologram",
                columns: table => new
                {
                    HologramId = table.Column<Guid>(type: "uuid", nullable: false),
                    StorageTotalIn = table.Column<long>(type: "bigint", nullable: false),
                    Activations = table.Column<int>(type: "integer", nullable: false),
                    Reconnections = table.Column<int>(type: "integer", nullable: false),
                    Load = table.Column<int>(type: "integer", nullable: false),
                    localAddress_address = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    localAddress_addressType = table.Column<long>(type: "bigint", nullable: false),
                    hologramType_assemblyVersion = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    hologramType_fileVersion = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    hologramType_internalName = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                    hologramType_arch = table.Column<int>(type: "integer", nullable: false),
                    hologramType_bootTime = table.Column<long>(type: "bigint", nullable: true),
                    hologramType_m_checksum = table.Column<long>(type: "bigint", nullable: true),
                    dependencies_ = table.Column<long[]>(type: "bigint[]", nullable: true),
                    TOTPActive = table.Column<bool>(type: "boolean", nullable: false),
                    TOTPVerified = table.Column<bool>(type: "boolean", nullable: false),
                    lastActiveConnectionTime = table.Column<long>(type: "bigint", nullable: false),
                    TOTPSecret = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    LastActiveTime = table.Column<long>(type: "bigint", nullable: false),
                    NextActiveTime = table.Column<long>(type: "bigint", nullable: true),
                    HologramRAMStorageSize = table.Column<long>(type: "bigint", nullable: false),
                    VolatileTrafficIn = table.Column<long>(type: "bigint", nullable: false),
                    VolatileTrafficOut = table.Column<long>(type: "bigint", nullable: false),
                    LastReconnectionTime = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("hologram_pkey", x => x.HologramId);
                });
        }

        /// <inheritdoc />
        private void Down_25D(MigrationBuilder migrationBuilder)
        {

        }
    }
}
