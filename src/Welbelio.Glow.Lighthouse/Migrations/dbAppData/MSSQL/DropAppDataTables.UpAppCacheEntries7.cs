/*
 * Creates the AppCacheEntries7 table on SQL Server in a private Up_59 step of a partial migration
 * class. The table gets an identity key, a mix of nullable and required value columns, and a
 * cascading foreign key to AppCaches7. AppCaches7 must therefore already exist when this step
 * runs.
 */
#nullable disable

using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// Private and returning nothing, this step only queues schema operations on the builder it
        /// is handed, and runs when other code in the partial class calls it.
        /// </summary>
        private void Up_59(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column starting at 1 and rising by 1, so inserts leave it to the
            // database; every other column marked nullable: false has no default and must be
            // supplied on each insert.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries7",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    KeyHash = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    SetId = table.Column<int>(type: "int", nullable: false),
                    ParentSetId = table.Column<int>(type: "int", nullable: false),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    Value_MD5 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    VAL_int = table.Column<long>(type: "bigint", nullable: true),
                    VAL_double = table.Column<int>(type: "int", nullable: true),
                    VAL_float = table.Column<int>(type: "int", nullable: true),
                    VAL_decimal = table.Column<long>(type: "bigint", nullable: true),
                    VAL_long = table.Column<long>(type: "bigint", nullable: true),
                    VAL_longlong = table.Column<long>(type: "bigint", nullable: false),
                    VAL_expire = table.Column<DateTime>(type: "datetime2", nullable: false),
                    VAL_timestamp = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // The key is Id alone, so nothing in this definition makes KeyHash or Key
                    // unique.
                    table.PrimaryKey("PK_AppCacheEntries7", x => x.Id);
                    // Deleting an AppCaches7 row also deletes each entry whose CacheId matches its
                    // Id; because CacheId is not nullable, every entry must point at an existing
                    // cache.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries7_AppCaches7_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
