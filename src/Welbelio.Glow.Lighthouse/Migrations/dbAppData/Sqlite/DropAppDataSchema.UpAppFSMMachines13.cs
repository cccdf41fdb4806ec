/*
 * Builds the SQLite table that stores state machine records, as one private step of a partial
 * migration class. Identity and audit columns come first, then the machine's descriptive fields
 * and its serialized states, transitions and variables. A foreign key links each row to a bucket
 * row in AppFSMBuckets13. The method only describes the change on the builder it is given and does
 * nothing unless the migration's Up calls it.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_140(MigrationBuilder migrationBuilder)
        {
            // Guid and DateTimeOffset values are stored as TEXT, while bool, int and uint are
            // stored as INTEGER. The declared type longtext contains "TEXT", so under SQLite's
            // affinity rules those columns get TEXT affinity. The BINARY collation compares text
            // byte by byte, so "Abc" and "abc" are different values.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines13",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CreatedAt = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    CreatedById = table.Column<Guid>(type: "TEXT", nullable: false),
                    EtagNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    EditedAt = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    EditedById = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsSystemEntity = table.Column<bool>(type: "INTEGER", nullable: false),
                    ParentEntityId = table.Column<Guid>(type: "TEXT", nullable: false),
                    InternalEntityType = table.Column<int>(type: "INTEGER", nullable: false),
                    InternalEntityTypeName = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("Relational:CollationName", "BINARY"),
                    FriendlyName = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("Relational:CollationName", "BINARY"),
                    Email = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("Relational:CollationName", "BINARY"),
                    Description = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("Relational:CollationName", "BINARY"),
                    Color = table.Column<uint>(type: "INTEGER", nullable: false),
                    Ip = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("Relational:CollationName", "BINARY"),
                    Url = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("Relational:CollationName", "BINARY"),
                    States = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("Relational:CollationName", "BINARY"),
                    Transitions = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("Relational:CollationName", "BINARY"),
                    VarsDictionary = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("Relational:CollationName", "BINARY"),
                    ApiUserId = table.Column<Guid>(type: "TEXT", nullable: false),
                    BucketId = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the primary key, so two rows cannot share a Guid even when they
                    // sit in different buckets.
                    table.PrimaryKey("PK_AppFSMMachines13", x => x.Id);
                    // BucketId is required, so every machine must belong to a bucket. Because of
                    // the cascade rule, deleting a row in AppFSMBuckets13 also deletes every
                    // machine row whose BucketId matches that row's Id.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines13_AppFSMBuckets13_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
