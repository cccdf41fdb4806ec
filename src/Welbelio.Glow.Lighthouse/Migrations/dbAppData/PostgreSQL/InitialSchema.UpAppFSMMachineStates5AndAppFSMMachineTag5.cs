/*
 * Creates two PostgreSQL tables as one step of the InitialSchema migration: one holding the states
 * of each machine and one linking machines to bucket tags. Both tables point at AppFSMMachines5
 * through FSMId with cascade delete, and the link table also points at AppFSMBucketTags5, so both
 * of those tables must already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_254(MigrationBuilder migrationBuilder)
        {
            // Each state row stores an optional name of up to 256 characters, required X and Y
            // integers, required data content of up to 16384 characters and a bigint NotBefore
            // value.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates5",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    X = table.Column<int>(type: "integer", nullable: false),
                    Y = table.Column<int>(type: "integer", nullable: false),
                    DataContent = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    NotBefore = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // States are keyed by their own uuid rather than by machine, so one machine
                    // can own any number of states.
                    table.PrimaryKey("PK_AppFSMMachineStates5", x => x.Id);
                    // Deleting a machine row removes all of its state rows as well.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates5_AppFSMMachines5_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Join table between machines and bucket tags, where each link may carry optional data
            // content of up to 16384 characters.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag5",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    DataContent = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets a tag appear at most once per machine, so the pair
                    // (machine A, tag 7) can be stored only one time.
                    table.PrimaryKey("PK_AppFSMMachineTag5", x => new { x.FSMId, x.TagId });
                    // Deleting a bucket tag removes every link that uses it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag5_AppFSMBucketTags5_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine also removes its tag links, so a single machine delete
                    // cascades into both tables created here.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag5_AppFSMMachines5_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
