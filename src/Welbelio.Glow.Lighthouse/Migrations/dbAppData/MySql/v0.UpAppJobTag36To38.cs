using System;
using Pomelo.EntityFrameworkCore.MySql.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc cref="Lighthouse.AppDataDatabase.dbAppDataSchemaContext_MySql"/>
    public partial class v0 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc cref="Microsoft.EntityFrameworkCore.Migrations.Migration.Up"/>
        private void Up_79(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // JobId holds a Guid as 36 characters of text (32 hex digits plus 4 hyphens) in
            // ascii_general_ci. MySQL accepts the foreign key only if this matches the charset and
            // collation of AppJobs36.Id. ExtraParams overrides the table's ascii default with
            // utf8mb4 so it can hold any text, and it may be null.
            migrationBuilder.CreateTable(
                name: "AppJobTag36",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    ExtraParams = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    // The composite key lets a job carry a given tag at most once, so inserting
                    // the same JobId and TagId pair again fails.
                    table.PrimaryKey("PK_AppJobTag36", x => new { x.JobId, x.TagId });
                    // Deleting a tag deletes its link rows, and deleting a job does the same
                    // through the next key, so no link outlives either side.
                    table.ForeignKey(
                        name: "FK_AppJobTag36_AppJobQueueTags36_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags36",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    // AppJobs36 and AppJobQueueTags36 must already exist when this table is
                    // created, or neither foreign key can be added.
                    table.ForeignKey(
                        name: "FK_AppJobTag36_AppJobs36_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs36",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                })
                .Annotation("Relational:Collation", "ascii_general_ci");

            // This has the same layout as AppJobTag36 for job group 37, so a change to one of the
            // three tables belongs in all of them.
            migrationBuilder.CreateTable(
                name: "AppJobTag37",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    ExtraParams = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag37", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag37_AppJobQueueTags37_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags37",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag37_AppJobs37_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs37",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                })
                .Annotation("Relational:Collation", "ascii_general_ci");

            // This has the same layout for job group 38.
            migrationBuilder.CreateTable(
                name: "AppJobTag38",
                columns: table => new
                {
                    JobId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    ExtraParams = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppJobTag38", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag38_AppJobQueueTags38_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags38",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag38_AppJobs38_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs38",
                        principalColumn: "Id",
                        onDelete: Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                })
                .Annotation("Relational:Collation", "ascii_general_ci");
        }
    }
}
