/*
 * Creates the PostgreSQL table AppFSMMachines37 as one step of the partial InitialSchema
 * migration, where each machine row belongs to a row of AppFSMBuckets37 and carries author and
 * modifier fields, timestamps and a three-part version. The foreign key needs AppFSMBuckets37 to
 * exist already when this private step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_215(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachines37",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false, collation: "latin1_general_ci"),
                    BucketId = table.Column<int>(type: "integer", nullable: false),
                    AuthorDN = table.Column<string>(type: "character varying(128)", maxLength: 128, nullable: false, collation: "latin1_general_ci"),
                    AuthorIP = table.Column<string>(type: "character varying(15)", maxLength: 15, nullable: false, collation: "latin1_general_ci"),
                    CreatedAt = table.Column<DateTime>(type: "timestamp(6) without time zone", nullable: false),
                    ModifiedAt = table.Column<DateTime>(type: "timestamp(6) without time zone", nullable: false),
                    ModifierDN = table.Column<string>(type: "character varying(128)", maxLength: 128, nullable: true, collation: "latin1_general_ci"),
                    ModifierIP = table.Column<string>(type: "character varying(15)", maxLength: 15, nullable: true, collation: "latin1_general_ci"),
                    version_Major = table.Column<int>(type: "integer", nullable: false),
                    version_Minor = table.Column<int>(type: "integer", nullable: false),
                    version_Release = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The key is Id alone, so two machines may share a Name or BucketId.
                    table.PrimaryKey("PK_AppFSMMachines37", x => x.Id);
                    // Because BucketId is non-null, every machine must point at an existing
                    // bucket, and deleting a bucket also deletes all of its machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines37_AppFSMBuckets37_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
