/*
 * Builds part of a MySQL schema through EF Core and the Pomelo provider. It first finishes the
 * existing AppFSMMachineStates26 table by adding its primary key and a cascading link to
 * AppFSMMachines26. It then creates AppFSMMachineTag26, a join table that pairs machines with
 * bucket tags and can hold an optional text value for each pair.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Pomelo.EntityFrameworkCore.MySql.Metadata;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_109(MigrationBuilder migrationBuilder)
        {
            // The table and its Id column must already exist, and Id values must be unique, or the
            // key cannot be added.
            migrationBuilder.AddPrimaryKey(
                name: "PK_AppFSMMachineStates26",
                table: "AppFSMMachineStates26",
                column: "Id");
            // Every existing FSMId must match a machine Id before this constraint is added, and
            // deleting a machine then deletes its state rows.
            migrationBuilder.AddForeignKey(
                name: "FK_AppFSMMachineStates26_AppFSMMachines26_FSMId",
                table: "AppFSMMachineStates26",
                column: "FSMId",
                principalTable: "AppFSMMachines26",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            // The TEXT column type does not itself carry the 16384 length, and the Guid FSMId is
            // stored as 36 ASCII characters.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag26",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    DataBagTable = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // With this composite key, each machine and tag pair can appear only once, so
                    // inserting the same pair twice fails.
                    table.PrimaryKey("PK_AppFSMMachineTag26", x => new { x.FSMId, x.TagId });
                    // AppFSMBucketTags26 must already exist, and deleting a tag removes all of its
                    // link rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag26_AppFSMBucketTags26_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine removes its tag links, just as it removes its state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag26_AppFSMMachines26_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
