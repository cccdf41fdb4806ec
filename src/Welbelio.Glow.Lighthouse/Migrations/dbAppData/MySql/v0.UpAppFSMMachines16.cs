using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_96(MigrationBuilder migrationBuilder)
        {
            // Every text column uses utf8mb3 with a binary collation, so ids, state names and
            // event names compare case-sensitively and byte for byte. MachineId is stored as
            // 36-character text, not as a binary Guid.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines16",
                columns: table => new
                {
                    Id = table.Column<string>(type: "varchar(128) CHARACTER SET utf8mb3", collation: "utf8mb3_bin", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb3")
                        .Annotation("Relational:Collation", "utf8mb3_bin"),
                    BucketId = table.Column<string>(type: "varchar(128) CHARACTER SET utf8mb3", collation: "utf8mb3_bin", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb3")
                        .Annotation("Relational:Collation", "utf8mb3_bin"),
                    MachineId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    InitialStateName = table.Column<string>(type: "varchar(256) CHARACTER SET utf8mb3", collation: "utf8mb3_bin", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb3")
                        .Annotation("Relational:Collation", "utf8mb3_bin"),
                    FailedStateName = table.Column<string>(type: "varchar(256) CHARACTER SET utf8mb3", collation: "utf8mb3_bin", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb3")
                        .Annotation("Relational:Collation", "utf8mb3_bin"),
                    FinishedStateName = table.Column<string>(type: "varchar(256) CHARACTER SET utf8mb3", collation: "utf8mb3_bin", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb3")
                        .Annotation("Relational:Collation", "utf8mb3_bin"),
                    CurrentStateName = table.Column<string>(type: "varchar(256) CHARACTER SET utf8mb3", collation: "utf8mb3_bin", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb3")
                        .Annotation("Relational:Collation", "utf8mb3_bin"),
                    Status = table.Column<int>(type: "int", nullable: false),
                    CreatedAt = table.Column<DateTimeOffset>(type: "datetime(6)", nullable: false),
                    UpdatedAt = table.Column<DateTimeOffset>(type: "datetime(6)", nullable: true),
                    FinishedAt = table.Column<DateTimeOffset>(type: "datetime(6)", nullable: true),
                    LastEventName = table.Column<string>(type: "varchar(256) CHARACTER SET utf8mb3", collation: "utf8mb3_bin", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb3")
                        .Annotation("Relational:Collation", "utf8mb3_bin")
                },
                constraints: table =>
                {
                    // The key is Id, not MachineId, and nothing here makes MachineId unique, so
                    // the same Guid may appear in several rows. A 128-character utf8mb3 key takes
                    // at most 128 × 3 = 384 bytes.
                    table.PrimaryKey("PK_AppFSMMachines16", x => x.Id);
                    // AppFSMBuckets16 must already exist with a matching Id column, or MySQL
                    // rejects this key. Deleting a bucket deletes all of its machines. InnoDB adds
                    // an index on BucketId if none exists.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines16_AppFSMBuckets16_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb3")
                .Annotation("Relational:Collation", "utf8mb3_bin");
        }
    }
}
