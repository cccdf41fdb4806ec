/*
 * Part of the migration class: creates the AppCacheEntries48 table, whose rows each point through
 * CacheId to a row of AppCaches48. The table gets an identity key and a cascading foreign key, so
 * entries exist only while their parent cache row does.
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
        private void Up_57(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column starting at 1 and stepping by 1. Because an explicit store
            // type is given, the columns are created as nvarchar(max) or varbinary(max), not sized
            // by maxLength. LastOkDate_dt_utcday is non-nullable, unlike LastOkDate and
            // LastOkDate_dt_utc, so every inserted row must supply it.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries48",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    CacheValue = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    SourceServiceId = table.Column<int>(type: "int", nullable: false),
                    SourceMachineId = table.Column<int>(type: "int", nullable: false),
                    SourceProcessSessionId = table.Column<long>(type: "bigint", nullable: false),
                    SourceUniqueId = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    DeclarationHash = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    CacheFirstValidationDate = table.Column<long>(type: "bigint", nullable: true),
                    CacheValidFor = table.Column<int>(type: "int", nullable: true),
                    CacheValidForAbsolute = table.Column<int>(type: "int", nullable: true),
                    LastOkDate = table.Column<long>(type: "bigint", nullable: true),
                    LastOkDate_dt_utc = table.Column<long>(type: "bigint", nullable: true),
                    LastOkDate_dt_utcday = table.Column<long>(type: "bigint", nullable: false),
                    CreateDateUTC = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LastModificationDateUTC = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key is on the identity column alone.
                    table.PrimaryKey("PK_AppCacheEntries48", x => x.Id);
                    // AppCaches48 must already exist when this runs. Deleting an AppCaches48 row
                    // deletes every entry row that references it.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries48_AppCaches48_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
