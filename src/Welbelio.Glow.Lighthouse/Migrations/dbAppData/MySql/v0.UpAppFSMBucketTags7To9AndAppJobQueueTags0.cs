/*
 * Creates four key/value tag tables in MySQL as one step of a partial migration class. Three are
 * attached to the bucket tables numbered 7, 8 and 9, and one to job queue table 0. Each table gets
 * an auto-increment Id and a required foreign key to its parent row's Id. Their parent tables must
 * already exist when this method runs, or MySQL cannot create the foreign keys.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_34(MigrationBuilder migrationBuilder)
        {
            // The identity strategy makes MySQL assign Id itself, so inserted rows leave it unset.
            // TagKey and TagValue are nullable utf8mb4 TEXT columns, so a tag may have a key with
            // no value or a value with no key.
            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags7",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    TagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The key covers only Id, so one bucket can hold several rows with the same
                    // TagKey. Nothing in this table enforces one value per key.
                    table.PrimaryKey("PK_AppFSMBucketTags7", x => x.Id);
                    // BucketId is non-nullable, so every tag must point at an existing
                    // AppFSMBuckets7 row. Cascade means deleting that bucket deletes all of its
                    // tags with it.
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags7_AppFSMBuckets7_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has the same column layout as AppFSMBucketTags7; only the parent table
            // named in its foreign key differs.
            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags8",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    TagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // As with table 7, there is a surrogate key only and no uniqueness on BucketId
                    // plus TagKey.
                    table.PrimaryKey("PK_AppFSMBucketTags8", x => x.Id);
                    // Deleting a row in AppFSMBuckets8 removes its tags through this cascade.
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags8_AppFSMBuckets8_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table repeats the tag layout once more, this time for bucket table 9.
            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags9",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    TagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // Id alone is unique here, so duplicate keys per bucket are allowed.
                    table.PrimaryKey("PK_AppFSMBucketTags9", x => x.Id);
                    // Tags follow their AppFSMBuckets9 parent on delete.
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags9_AppFSMBuckets9_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Job queue tags use QueueId instead of BucketId as the parent column but otherwise
            // match the bucket tag tables.
            migrationBuilder.CreateTable(
                name: "AppJobQueueTags0",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    QueueId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    TagValue = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The surrogate key lets one queue carry repeated TagKey entries.
                    table.PrimaryKey("PK_AppJobQueueTags0", x => x.Id);
                    // Deleting a row in AppJobQueues0 cascades to its tags, and QueueId cannot be
                    // null.
                    table.ForeignKey(
                        name: "FK_AppJobQueueTags0_AppJobQueues0_QueueId",
                        column: x => x.QueueId,
                        principalTable: "AppJobQueues0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
