using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_28D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "tblDeployments",
                columns: table => new
                {
                    itmGuid = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    itmId = table.Column<long>(type: "bigint", nullable: false),
                    itmSequence = table.Column<int>(type: "int", nullable: false),
                    itmSequenceMax = table.Column<int>(type: "int", nullable: false),
                    itmSequenceReal = table.Column<int>(type: "int", nullable: false),
                    itmDescription = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    itmTargetNode = table.Column<long>(type: "bigint", nullable: false),
                    itmDeploymentNote = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    itmDeploymentNote2 = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    itmReference = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    itmFileID = table.Column<int>(type: "int", nullable: false),
                    itmEnvironmentID = table.Column<long>(type: "bigint", nullable: true),
                    itmProjectType = table.Column<long>(type: "bigint", nullable: true),
                    itmPriorityID = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    itmNoDirectoryExpansion = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    itmIsRemove = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    itmProjectID = table.Column<long>(type: "bigint", nullable: false),
                    itmCertification = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    itmGroupID = table.Column<long>(type: "bigint", nullable: false),
                    itmSequenceBoost = table.Column<long>(type: "bigint", nullable: true),
                    itmParentID = table.Column<long>(type: "bigint", nullable: false),
                    itmOwnerID = table.Column<long>(type: "bigint", nullable: false),
                    itmFlags = table.Column<long>(type: "bigint", nullable: false),
                    itmCreationDate = table.Column<DateTime>(type: "datetime(6)", nullable: true)
                },
                comment: "This lists all available Deployments to nodes and their current status, if exists")
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
