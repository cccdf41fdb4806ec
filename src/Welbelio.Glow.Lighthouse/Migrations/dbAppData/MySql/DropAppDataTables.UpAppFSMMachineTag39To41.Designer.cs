using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_4D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag39",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, comment: "ID of the FSM Machine"),
                    TagId = table.Column<Guid>(type: "char(36)", nullable: false, comment: "ID of the FSM Bucket")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag39", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag39_AppFSMBucketTags39_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag39_AppFSMMachines39_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag40",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, comment: "ID of the FSM Machine"),
                    TagId = table.Column<Guid>(type: "char(36)", nullable: false, comment: "ID of the FSM Bucket")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag40", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag40_AppFSMBucketTags40_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag40_AppFSMMachines40_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag41",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, comment: "ID of the FSM Machine"),
                    TagId = table.Column<Guid>(type: "char(36)", nullable: false, comment: "ID of the FSM Bucket")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag41", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag41_AppFSMBucketTags41_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag41_AppFSMMachines41_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
