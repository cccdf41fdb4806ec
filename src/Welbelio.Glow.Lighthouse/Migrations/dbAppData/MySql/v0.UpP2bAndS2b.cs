using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_6(MigrationBuilder migrationBuilder)
        {
            // All text ids, fsm_params and uuid are NOT NULL in p2b, so an insert must supply at
            // least an empty string. Only fsm_id may be NULL, for a bucket with no state machine.
            migrationBuilder.CreateTable(
                name: "p2b",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    pod_id = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    bee_id = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    beam_id = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    fbr_id = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    fsm_id = table.Column<long>(type: "bigint", nullable: true),
                    fsm_params = table.Column<string>(type: "longtext", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    uuid = table.Column<string>(type: "varchar(255)", nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    organizationId = table.Column<int>(type: "int", nullable: false),
                    created = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    changed = table.Column<bool>(type: "tinyint(1)", nullable: false)
                },
                constraints: table =>
                {
                    // The key name does not follow the table name and is repeated in the
                    // designer's HasName. Later migrations are diffed against that model, so
                    // renaming it in only one place makes the next migration drop and recreate the
                    // key.
                    table.PrimaryKey("PK_AppFSMBuckets26", x => x.Id);
                });

            // s2b repeats p2b's columns, but here the text ids, fsm_params and uuid accept NULL.
            // Only Id, organizationId and the two flags are required, so s2b rows may lack values
            // that p2b demands.
            migrationBuilder.CreateTable(
                name: "s2b",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    pod_id = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    bee_id = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    beam_id = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    fbr_id = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    fsm_id = table.Column<long>(type: "bigint", nullable: true),
                    fsm_params = table.Column<string>(type: "longtext", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    uuid = table.Column<string>(type: "varchar(255)", nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    organizationId = table.Column<int>(type: "int", nullable: false),
                    created = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    changed = table.Column<bool>(type: "tinyint(1)", nullable: false)
                },
                constraints: table =>
                {
                    // Like p2b, this key name has to stay equal to the HasName in the designer.
                    table.PrimaryKey("PK_AppFSMBuckets27", x => x.Id);
                });
        }
    }
}
