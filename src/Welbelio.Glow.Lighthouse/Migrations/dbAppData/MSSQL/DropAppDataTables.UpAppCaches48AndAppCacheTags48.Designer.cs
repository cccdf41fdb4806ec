using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_6D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppCaches48",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    dwID = table.Column<long>(type: "bigint", nullable: false),
                    strCacheTag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    bNotCompressed = table.Column<int>(type: "int", nullable: false),
                    bCompressed = table.Column<int>(type: "int", nullable: false),
                    dwDataLen = table.Column<long>(type: "bigint", nullable: false),
                    strCacheRequestData = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    blobData = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    EntityId = table.Column<long>(type: "bigint", nullable: true),
                    dwAppKitID = table.Column<int>(type: "int", nullable: true),
                    dwAppKitSettingsID = table.Column<int>(type: "int", nullable: true),
                    dwUserID = table.Column<long>(type: "bigint", nullable: true),
                    dwResultID = table.Column<long>(type: "bigint", nullable: true),
                    dwAccountID = table.Column<long>(type: "bigint", nullable: false),
                    dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    dtUpdated = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCaches48", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "AppCacheTags48",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    strKey = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    strTag = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags48", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppCacheTags48_AppCaches48_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
