/*
 * Creates the SQLite table AppFSMMachines29 as one step of the partial DropAppDataSchema
 * migration, giving each row an integer Id key and a required BucketId that links it to a row in
 * AppFSMBuckets29.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_174(MigrationBuilder migrationBuilder)
        {
            // Both columns are non-nullable, so every machine row must name a bucket.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines29",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    BucketId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines29", x => x.Id);
                    // With Cascade, deleting a row in AppFSMBuckets29 also deletes every
                    // AppFSMMachines29 row whose BucketId matches its Id.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines29_AppFSMBuckets29_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
