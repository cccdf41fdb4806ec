/*
 * Creates two PostgreSQL tables, AppCacheEntries23 and AppCacheTags23, as one step of the initial
 * schema. Both are child tables of AppCaches23: each row carries a required CacheId with a
 * cascading foreign key. Because the constraints are created together with the tables, AppCaches23
 * must already exist when Up_37 runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_37(MigrationBuilder migrationBuilder)
        {
            // Key and serializedValue are required and capped at 16384 characters. Both expiry
            // timestamps are nullable, so an entry can have an absolute expiry, a sliding expiry,
            // both or neither. No unique index is declared on Key, so the database itself allows
            // duplicate keys within a cache.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries23",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    CreationTime = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    ExpiryTimeAbsolute = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ExpiryTimeSliding = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    ExpirationCounter = table.Column<int>(type: "integer", nullable: false),
                    SerializerInformationCacheEntryTypeybldid = table.Column<int>(type: "integer", maxLength: 255, nullable: true),
                    SerializerInformationCacheEntryTypenfginj = table.Column<int>(type: "integer", maxLength: 255, nullable: true),
                    SerializerInformationCacheEntryTypexqyiith = table.Column<int>(type: "integer", maxLength: 255, nullable: true),
                    SerializerInformationCacheEntryTypelggqkpt = table.Column<int>(type: "integer", maxLength: 255, nullable: true),
                    Key = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    serializedValue = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    // IdentityByDefault lets PostgreSQL generate Id when an insert leaves it out,
                    // but still accepts an explicitly supplied value.
                    table.PrimaryKey("PK_AppCacheEntries23", x => x.Id);
                    // Deleting an AppCaches23 row deletes all of its entries. Since CacheId is not
                    // nullable, every entry must point at an existing cache.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries23_AppCaches23_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike the entries table, both Key and Tag are nullable here. No foreign key links a
            // tag to an entry, so any match on Key is not enforced by the database.
            migrationBuilder.CreateTable(
                name: "AppCacheTags23",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    CacheId = table.Column<long>(type: "bigint", nullable: false),
                    Key = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    Tag = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppCacheTags23", x => x.Id);
                    // Cascade delete removes a cache's tags along with the cache, the same way its
                    // entries are removed.
                    table.ForeignKey(
                        name: "FK_AppCacheTags23_AppCaches23_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
