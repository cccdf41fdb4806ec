/*
 * Creates the AppCacheEntries11 table on PostgreSQL as one private step of the partial
 * InitialSchema migration, adding to the MigrationBuilder it receives. The table's foreign key
 * points at AppCaches11, so that table must already exist when this step's SQL runs.
 */
using System;
using Welbelio.Glow.Lighthouse;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
#nullable disable

#pragma warning disable IDE0051 // Remove unused private members
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_29(MigrationBuilder migrationBuilder)
        {
            // Columns given no nullable argument use the Column default of false and become NOT
            // NULL. Id is an identity column, so the database fills it when an insert omits it but
            // still accepts explicit values. For Key and Value the explicit text and bytea types
            // set the column type in the SQL.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries11",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Guid = table.Column<long>(type: "bigint"),
                    Name = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    Revision = table.Column<int>(type: "integer"),
                    ValueType = table.Column<int>(type: "integer"),
                    DBId = table.Column<long>(type: "bigint"),
                    Key = table.Column<string>(type: "text", maxLength: 16777216, nullable: true),
                    Value = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    CacheId = table.Column<long>(type: "bigint", nullable: true),
                    ReferenceCount = table.Column<int>(type: "integer", nullable: true),
                    DataLength = table.Column<int>(type: "integer", nullable: true),
                    UncompressedDataLength = table.Column<long>(type: "bigint", nullable: true),
                    StorageType = table.Column<long>(type: "bigint", nullable: true),
                    LRUExpiration = table.Column<long>(type: "bigint"),
                    Created = table.Column<DateTime>(type: "timestamp with time zone"),
                    Changed = table.Column<DateTime>(type: "timestamp with time zone")
                },
                constraints: table =>
                {
                    // Id alone forms the key, so each row is found by its generated number.
                    table.PrimaryKey("PK_AppCacheEntries11", x => x.Id);
                    // Deleting an AppCaches11 row deletes its entries through cascade. Because
                    // CacheId is nullable, an entry with no cache is allowed and is never removed
                    // this way.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries11_AppCaches11_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches11",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
#pragma warning restore IDE0051 // Remove unused private members
