using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_24D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates29",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    State = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates29", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates29_AppFSMMachines29_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag29",
                columns: table => new
                {
                    FSMId = table.Column<long>(type: "bigint", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag29", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag29_AppFSMBucketTags29_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag29_AppFSMMachines29_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
