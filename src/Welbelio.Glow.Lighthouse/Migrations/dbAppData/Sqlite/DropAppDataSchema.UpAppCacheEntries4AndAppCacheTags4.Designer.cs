using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        public static void Final(MigrationBuilder migrationBuilder)
        {
            {
                migrationBuilder.CreateTable(
                    name: "AppCacheEntries4",
                    columns: table => new
                    {
                        Id = table.Column<long>(type: "INTEGER", nullable: false, comment: "{T:Welbelio.Glow.AppData.AppCacheEntry} The unique ID of the cache tag")
                            .Annotation("Sqlite:Autoincrement", true),
                        CacheId = table.Column<long>(type: "INTEGER", nullable: false, comment: "{T:Welbelio.Glow.AppData.AppCacheEntry} The ID of the cache this tag belongs to"),
                        Identifier = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false, comment: "{T:Welbelio.Glow.AppData.AppCacheEntry} The identifier of the cache entry"),
                        Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: false, comment: "{T:Welbelio.Glow.AppData.AppCacheEntry} The value of the cache entry")
                    },
                    constraints: table =>
                    {
                        table.PrimaryKey("PK_AppCacheEntries4", x => x.Id);
                        table.ForeignKey(
                            name: "FK_AppCacheEntries4_AppCaches4_CacheId",
                            column: x => x.CacheId,
                            principalTable: "AppCaches4",
                            principalColumn: "Id",
                            onDelete: ReferentialAction.Cascade);
                    });

                migrationBuilder.CreateTable(
                    name: "AppCacheTags4",
                    columns: table => new
                    {
                        Id = table.Column<long>(type: "INTEGER", nullable: false)
                            .Annotation("Sqlite:Autoincrement", true),
                        CacheId = table.Column<long>(type: "INTEGER", nullable: false),
                        Name = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                        Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                    },
                    constraints: table =>
                    {
                        table.PrimaryKey("PK_AppCacheTags4", x => x.Id);
                        table.ForeignKey(
                            name: "FK_AppCacheTags4_AppCaches4_CacheId",
                            column: x => x.CacheId,
                            principalTable: "AppCaches4",
                            principalColumn: "Id",
                            onDelete: ReferentialAction.Cascade);
                    });
            }
        }
    }
}
