using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_14D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachines19",
                columns: table => new
                {
                    Id = table.Column<long>(nullable: false)
                        .Annotation("", "")
                        .Annotation("", ""),
                    Name = table.Column<string>(maxLength: 50, nullable: false),
                    Label = table.Column<string>(maxLength: 50, nullable: true),
                    Description = table.Column<string>(maxLength: 500, nullable: true),
                    Access = table.Column<int>(nullable: false),
                    Type = table.Column<string>(maxLength: 50, nullable: true),
                    ProcessType = table.Column<string>(maxLength: 50, nullable: false),
                    UserId = table.Column<long>(nullable: true),
                    GroupId = table.Column<long>(nullable: true),
                    ApplicationId = table.Column<long>(nullable: true),
                    VersionId = table.Column<long>(nullable: true),
                    BucketId = table.Column<long>(nullable: false),
                    Data = table.Column<string>(nullable: true),
                    Tags = table.Column<string>(nullable: true, defaultValue: ""),
                    CreatedTimestamp = table.Column<DateTime>(nullable: false),
                    ModifiedTimestamp = table.Column<DateTime>(nullable: false),
                    TTL = table.Column<long>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines19", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachines19_AppFSMBuckets19_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade,
                        onUpdate: ReferentialAction.NoAction);
                });
        }
    }
}
