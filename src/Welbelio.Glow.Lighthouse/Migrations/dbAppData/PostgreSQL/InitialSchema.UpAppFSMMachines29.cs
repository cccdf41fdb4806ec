/*
 * Adds the AppFSMMachines29 table to the PostgreSQL schema as a private step of the partial
 * InitialSchema migration, so every machine row needs a non-null bigint BucketId naming an
 * existing AppFSMBuckets29 row.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_193(MigrationBuilder migrationBuilder)
        {
            // No identity or default is declared for Id, so each insert must supply its own value.
            migrationBuilder.CreateTable(
                        name: "AppFSMMachines29",
                        columns: table => new
                        {
                            Id = table.Column<long>(type: "bigint", nullable: false),
                            BucketId = table.Column<long>(type: "bigint", nullable: false),
                        },
                        constraints: table =>
                        {
                            table.PrimaryKey("PK_AppFSMMachines29", x => x.Id);
                            // Cascade means deleting a bucket also deletes its machines, and
                            // AppFSMBuckets29 must already exist when this runs.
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
