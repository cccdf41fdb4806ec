/*
 * Adds the AppFSMMachines45 table as one step of this migration's schema build, declaring its
 * columns, key and link to AppFSMBuckets45. The step exists only as a private helper, so it takes
 * effect only when the migration calls Up_210.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Pomelo.EntityFrameworkCore.MySql.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_210(MigrationBuilder migrationBuilder)
        {
            // Id, both module addresses and AppInstances are required, while BucketId, Name and
            // ModuleParams may be null. Name uses the NOCASE collation, so comparisons on it
            // ignore letter case.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines45",
                columns: table => new
                {
                    Id = table.Column<byte[]>(type: "binary(128)", maxLength: 128, nullable: false, collation: "BINARY"),
                    BucketId = table.Column<byte[]>(type: "binary(128)", maxLength: 128, nullable: true, collation: "BINARY"),
                    Name = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true, collation: "NOCASE"),
                    AppInstances = table.Column<int>(type: "int", nullable: false),
                    InputModuleAddress = table.Column<byte[]>(type: "binary(128)", maxLength: 128, nullable: false, collation: "BINARY"),
                    OutputModuleAddress = table.Column<byte[]>(type: "binary(128)", maxLength: 128, nullable: false, collation: "BINARY"),
                    ModuleParams = table.Column<string>(type: "nvarchar(4096)", maxLength: 4096, nullable: true)
                },
                constraints: table =>
                {
                    // Id alone is the key, so two machines can never share the same 128-byte Id.
                    table.PrimaryKey("PK_AppFSMMachines45", x => x.Id);
                    // Cascade means deleting a bucket also deletes the machines whose BucketId
                    // matches it. Rows with a null BucketId belong to no bucket.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines45_AppFSMBuckets45_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
