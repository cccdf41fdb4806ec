#pragma warning disable CS1591

using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <inheritdoc />
private void Up_4D(MigrationBuilder migrationBuilder)
{
    migrationBuilder.CreateTable(
        name: "AppCacheEntries5",
        columns: table => new
        {
            Id = table.Column<long>(type: "bigint", nullable: false)
                .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
            Key = table.Column<long>(type: "bigint", nullable: false),
            Data = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            ExpirationMinutes = table.Column<int>(type: "int", nullable: false),
            EntryTimestamp = table.Column<int>(type: "int", nullable: false),
            CacheId = table.Column<long>(type: "bigint", nullable: false),
            CacheRefreshSourceDataHashData = table.Column<string>(type: "longtext", maxLength: 16777216, nullable: true)
                .Annotation("MySql:CharSet", "utf8mb4"),
            CacheRefreshSourceDataHashCode = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
            OIDCClientPropertyKeyId = table.Column<long>(type: "bigint", nullable: true),
            OIDCClientPropertyValueId = table.Column<int>(type: "int", nullable: true),
            ApiIdentifierId = table.Column<int>(type: "int", nullable: true),
            RateLimiterId = table.Column<long>(type: "bigint", nullable: true),
            OIDCSessionId = table.Column<long>(type: "bigint", nullable: true),
            OIDCClientId = table.Column<long>(type: "bigint", nullable: false),
            CreationDate = table.Column<DateTime>(type: "datetime(6)", nullable: false),
            ModifiedDate = table.Column<DateTime>(type: "datetime(6)", nullable: false)
        },
        constraints: table =>
        {
            table.PrimaryKey("PK_AppCacheEntries5", x => x.Id);
            table.ForeignKey(
                name: "FK_AppCacheEntries5_AppCaches5_CacheId",
                column: x => x.CacheId,
                principalTable: "AppCaches5",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        });
}
    }
}
