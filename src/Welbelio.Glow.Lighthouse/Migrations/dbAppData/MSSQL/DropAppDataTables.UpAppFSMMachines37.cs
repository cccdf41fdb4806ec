/*
 * Creates the SQL Server table AppFSMMachines37 as one private step of the partial
 * DropAppDataTables migration. Each row gets an identity Id and a required BucketId that links it
 * to AppFSMBuckets37. Most text columns are nullable nvarchar(max) with a default of "{}".
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_214(MigrationBuilder migrationBuilder)
        {
            // Uuid and EntityId are capped at 450 characters (900 bytes), which fits SQL Server's
            // index key limit. The explicit nvarchar(max) type means the database does not enforce
            // the 65535 maxLength. The "{}" defaults apply only when an insert omits the column,
            // so an explicit null is still stored. SerializedData has no default and starts as
            // null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines37",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Uuid = table.Column<string>(type: "nvarchar(450)", maxLength: 450, nullable: false),
                    BucketId = table.Column<int>(type: "int", nullable: false),
                    EntityId = table.Column<string>(type: "nvarchar(450)", maxLength: 450, nullable: false),
                    CurrentState = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true, defaultValue: "{}"),
                    DefaultTimeout = table.Column<int>(type: "int", nullable: false),
                    EnterCallbacks = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true, defaultValue: "{}"),
                    ExitCallbacks = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true, defaultValue: "{}"),
                    IsFinished = table.Column<bool>(type: "bit", nullable: false),
                    LastTick = table.Column<DateTime>(type: "datetime2(6)", nullable: false),
                    SerializedData = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true),
                    StateTimeouts = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true, defaultValue: "{}"),
                    TickCommands = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true, defaultValue: "{}"),
                    TickInterval = table.Column<int>(type: "int", nullable: false),
                    TimeoutState = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true, defaultValue: "{}"),
                    Transitions = table.Column<string>(type: "nvarchar(max)", maxLength: 65535, nullable: true, defaultValue: "{}")
                },
                constraints: table =>
                {
                    // The identity annotation "1, 1" numbers rows from 1 in steps of 1, and this
                    // key is built on those values.
                    table.PrimaryKey("PK_AppFSMMachines37", x => x.Id);
                    // Cascade means deleting a bucket row also deletes its machines.
                    // AppFSMBuckets37 must already exist when this step runs, or creating the
                    // constraint fails.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines37_AppFSMBuckets37_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
