/*
 * Adds two PostgreSQL tables as one step of the partial migration class: a table of states that
 * belong to a machine row, and a join table that links machines to bucket tags. Both tables have a
 * foreign key to AppFSMMachines27, and the join table also has one to AppFSMBucketTags27, so those
 * tables must already exist when these statements run.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_191(MigrationBuilder migrationBuilder)
        {
            // Each state row holds a Fields text of at most 16384 characters that cannot be null,
            // while its Name is a nullable bigint rather than text.
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates27",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<long>(type: "bigint", nullable: true),
                    Fields = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: false),
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates27", x => x.Id);
                    // Deleting a machine row also deletes every state row that points at it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates27_AppFSMMachines27_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag27",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Fields = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The composite key lets a machine carry each tag at most once, so a second
                    // link with the same machine and tag pair is rejected.
                    table.PrimaryKey("PK_AppFSMMachineTag27", x => new { x.FSMId, x.TagId });
                    // A link row is removed when either its tag or its machine is deleted, because
                    // both foreign keys cascade.
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag27_AppFSMBucketTags27_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag27_AppFSMMachines27_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
