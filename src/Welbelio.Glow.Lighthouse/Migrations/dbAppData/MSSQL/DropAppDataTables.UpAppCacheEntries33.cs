/*
 * Creates the SQL Server table AppCacheEntries33 as one step of the DropAppDataTables migration,
 * which is split across partial class files. The table holds cache entries with a key, an optional
 * text value, optional binary and text payloads, integer type codes and UTC creation and access
 * times. Each entry can point to a parent row in AppCaches33, which must already exist when this
 * step runs because the foreign key refers to it.
 */
#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_48(MigrationBuilder migrationBuilder)
        {
            // Id is an identity column seeded at 1 and stepping by 1, so the first inserted row
            // gets 1 and the next gets 2. Value is max-typed with a 16384-character model limit;
            // the other max-typed columns take larger payloads.
            migrationBuilder.CreateTable(
                name: "AppCacheEntries33",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Key = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true),
                    BoxingType = table.Column<int>(type: "int", nullable: false),
                    SerializationType = table.Column<int>(type: "int", nullable: false),
                    CompressionType = table.Column<long>(type: "bigint", nullable: false),
                    Bits = table.Column<string>(type: "nvarchar(max)", maxLength: 16777216, nullable: true),
                    EncryptionType = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    Hash = table.Column<long>(type: "bigint", nullable: true),
                    CacheId = table.Column<int>(type: "int", nullable: true),
                    CompressedUncompressedSizeScore1024 = table.Column<int>(type: "int", nullable: true),
                    PartitionNoHint = table.Column<long>(type: "bigint", nullable: true),
                    AccessKeyCompressedUncompressedSizeScore = table.Column<long>(type: "bigint", nullable: true),
                    AccessKeyCompressedSizeScore = table.Column<long>(type: "bigint", nullable: false),
                    CreatedUtc = table.Column<System.DateTime>(type: "datetime2", nullable: false),
                    LastAccessedUtc = table.Column<System.DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the identity column, so the server assigns each row's Id and
                    // inserts leave it out; this constraint makes those generated values unique
                    // per row.
                    table.PrimaryKey("PK_AppCacheEntries33", x => x.Id);
                    // CacheId is nullable, so an entry with no CacheId belongs to no cache, and
                    // removing caches never deletes it. Cascade means deleting an AppCaches33 row
                    // also deletes every entry that refers to it. For example, deleting the cache
                    // with Id 5 removes all rows here with CacheId 5.
                    table.ForeignKey(
                        name: "FK_AppCacheEntries33_AppCaches33_CacheId",
                        column: x => x.CacheId,
                        principalTable: "AppCaches33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
