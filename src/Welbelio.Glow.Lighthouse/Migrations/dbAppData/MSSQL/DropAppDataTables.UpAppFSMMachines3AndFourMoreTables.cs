/*
 * Up_198 queues SQL Server table creation for a state-machine store: machines, bucket tags, local
 * timeouts, per-machine states, and a link table that gives a machine a value for each tag. Tables
 * are created in dependency order. AppFSMMachines3 and AppFSMBucketTags3 come first so that the
 * later foreign keys in AppFSMMachineStates3 and AppFSMMachineTag3 have existing principal tables
 * to point at.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#region

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

#endregion

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        #region methods

        #region methods

        #region methods

        /// <inheritdoc />
        private void Up_198(MigrationBuilder migrationBuilder)
        {
            // Machines are keyed by a Guid. DateTimeCreated is a raw bigint, so the database does
            // not interpret it as a date. Each text column's type is given explicitly as
            // nvarchar(max) alongside a maxLength of 16384.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines3",
                columns: table => new
                {
                    Id =
                        table.Column<Guid>("uniqueidentifier")!,
                    IsMemory =
                        table.Column<string>("nvarchar(max)", maxLength: 16384, nullable: true)!,
                    DateTimeCreated =
                        table.Column<long>("bigint")!
                },
                constraints: table =>
                {
                    // The key is Id alone, so two machines can never share an Id.
                    table.PrimaryKey("PK_AppFSMMachines3", x => x.Id);
                });

            // Tag ids are bigint rather than Guid, so the TagId column in AppFSMMachineTag3 must
            // also be bigint for its foreign key to match.
            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags3",
                columns: table => new
                {
                    Id =
                        table.Column<long>("bigint")!,
                    Name =
                        table.Column<string>("nvarchar(max)", maxLength: 16384, nullable: true)!
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMBucketTags3", x => x.Id);
                });

            // Timeouts have no foreign key here, so deleting a machine leaves its timeout rows in
            // place.
            migrationBuilder.CreateTable(
                name: "AppFSMLocalTimeouts3",
                columns: table => new
                {
                    Id =
                        table.Column<Guid>("uniqueidentifier")!,
                    DateTimeSet =
                        table.Column<long>("bigint")!,
                    DateTimeTo =
                        table.Column<long>("bigint")!
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMLocalTimeouts3", x => x.Id);
                });

            // FSMId is not part of this table's key, so one machine can own any number of state
            // rows.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates3",
                columns: table => new
                {
                    Id =
                        table.Column<Guid>("uniqueidentifier")!,
                    FSMId =
                        table.Column<Guid>("uniqueidentifier")!,
                    State =
                        table.Column<string>("nvarchar(max)", maxLength: 16384, nullable: true)!,
                    OnEnter =
                        table.Column<string>("nvarchar(max)", maxLength: 16384, nullable: true)!,
                    OnLeave =
                        table.Column<string>("nvarchar(max)", maxLength: 16384, nullable: true)!
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates3", x => x.Id);

                    // A cascade delete on this key removes all of a machine's state rows when that
                    // machine is deleted.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates3_AppFSMMachines3_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row here holds one machine's Value for one tag.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag3",
                columns: table => new
                {
                    FSMId =
                        table.Column<Guid>("uniqueidentifier")!,
                    TagId =
                        table.Column<long>("bigint")!,
                    Value =
                        table.Column<string>("nvarchar(max)", maxLength: 16384, nullable: true)!
                },
                constraints: table =>
                {
                    // The composite key allows at most one row per machine and tag pair, so
                    // inserting the same pair a second time fails.
                    table.PrimaryKey("PK_AppFSMMachineTag3", x => new {x.FSMId, x.TagId});

                    // Deleting a tag removes every link row that uses it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag3_AppFSMBucketTags3_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);

                    // Deleting a machine removes all of its tag links, just as it removes its
                    // state rows.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag3_AppFSMMachines3_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        #endregion
        #endregion
        #endregion
    }
}
