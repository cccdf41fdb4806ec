/*
 * Adds the AppFSMMachines26 table as one step of the DropAppDataTables migration, with a Guid key
 * and a required link to a row in AppFSMBuckets26. Because of that foreign key, AppFSMBuckets26
 * must already exist when this step runs.
 */
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
      
        /// <summary>
        /// Private, so it runs only when another member of this partial class calls it.
        /// </summary>
        private void Up_192(MigrationBuilder migrationBuilder)
        {
            // Guids are stored as 36-character text under the database's default collation.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines26",
                columns: table => new
                {
                    Id = table.Column<System.Guid>(type: "char(36)", nullable: false),
                    BucketId = table.Column<System.Guid>(type: "char(36)", nullable: false),
                },
                constraints: table =>
                {
                    // Id alone identifies a machine row, so inserting a duplicate Id fails.
                    table.PrimaryKey("PK_AppFSMMachines26", x => x.Id);
                    // BucketId is non-nullable, so every machine belongs to exactly one bucket,
                    // and deleting a bucket also deletes all of its machines.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines26_AppFSMBuckets26_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySQL:Charset", "utf8mb4");
        }

    }
}
