using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Base;
using Welbelio.Glow.Fiber.Kaleidoscope;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_12_Designer(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachines12",
                columns: table => new
                {
                    Id = table.Column<string>(type: "TEXT", nullable: false),
                    BucketId = table.Column<string>(type: "TEXT", nullable: true),
                    Guid = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    ConfigurationName = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    Config_Machine_Name = table.Column<string>(type: "TEXT", maxLength: 16, nullable: true),
                    Config_Machine_DisplayName = table.Column<string>(type: "TEXT", maxLength: 40, nullable: true),
                    Config_Machine_Description = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Config_State_Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Config_State_AllowedValues = table.Column<string>(type: "TEXT", nullable: true),
                    Config_TTLHours = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedAt = table.Column<global::System.DateTimeOffset>(type: "TEXT", nullable: false),
                    ClosedAt = table.Column<global::System.DateTimeOffset>(type: "TEXT", nullable: true),
                    ClosedDueTo = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines12", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachines12_AppFSMBuckets12_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets12",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
