/*
 * Creates the AppFSMMachines44 table as one step of the DropAppDataTables migration's Up path.
 * Each row has a Guid key, a required BucketId pointing to a row of AppFSMBuckets44, required
 * Algorithm text and three optional text columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_236(MigrationBuilder migrationBuilder)
        {
            // BucketId is stored as 36-character text, which fits the hyphenated form of 32 hex
            // digits plus four hyphens.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines44",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BucketId = table.Column<Guid>(type: "char(36)", nullable: false),
                    Algorithm = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DefaultState = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DataExpression = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    DependenciesFilter = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the non-null uniqueidentifier column, so it alone identifies a machine
                    // row.
                    table.PrimaryKey("PK_AppFSMMachines44", x => x.Id);
                    // AppFSMBuckets44 must already exist when this runs, or creating the
                    // constraint fails. With Cascade, deleting a bucket also deletes every machine
                    // whose BucketId names it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines44_AppFSMBuckets44_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
