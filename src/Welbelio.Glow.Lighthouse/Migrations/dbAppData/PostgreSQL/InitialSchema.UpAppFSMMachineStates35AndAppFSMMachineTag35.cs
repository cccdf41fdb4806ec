using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_213(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates35",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false),
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                    UUID = table.Column<Guid>(type: "uuid", nullable: false),
                    __UPDATEID = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates35", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates35_AppFSMMachines35_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
            
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag35",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "uuid", nullable: false),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Data = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag35", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag35_AppFSMBucketTags35_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag35_AppFSMMachines35_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
