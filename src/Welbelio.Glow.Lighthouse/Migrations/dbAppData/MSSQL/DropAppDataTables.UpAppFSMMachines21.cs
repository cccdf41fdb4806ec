/*
 * Creates the AppFSMMachines21 table as one step of this migration's Up work, keyed by a Guid Id
 * and linked to AppFSMBuckets21 through an optional BucketId.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_180(MigrationBuilder migrationBuilder)
        {
            // Id is required while BucketId is nullable, so a machine row can exist without a
            // bucket.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines21",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BucketId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines21", x => x.Id);
                    // AppFSMBuckets21 must already exist for this constraint; deleting a bucket
                    // row also deletes every machine row pointing at it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines21_AppFSMBuckets21_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets21",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
