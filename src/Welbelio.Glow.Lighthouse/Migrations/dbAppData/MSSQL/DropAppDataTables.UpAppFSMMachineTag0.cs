/*
 * Defines an EF Core migration step for SQL Server that creates AppFSMMachineTag0, a link table
 * pairing AppFSMMachines0 rows with AppFSMBucketTags0 rows, with an optional Timestamp string per
 * pair.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_152(MigrationBuilder migrationBuilder)
        {
            // Both referenced tables must already exist when this runs, because the foreign keys
            // below point at their Id columns.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag0",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Timestamp = table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows each machine-tag pair at most once, while one TagId
                    // can recur under different FSMId values.
                    table.PrimaryKey("PK_AppFSMMachineTag0", x => new { x.FSMId, x.TagId });
                    // Deleting a tag in AppFSMBucketTags0 also deletes its link rows here.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag0_AppFSMBucketTags0_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine likewise removes all its link rows, so this table never
                    // blocks either parent delete.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag0_AppFSMMachines0_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
