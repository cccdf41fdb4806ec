/*
 * Creates the SQL Server table "App" as one private step of the partial DropAppDataTables
 * migration, using the MigrationBuilder it is given. The table keeps application records: status
 * and state numbers, a name, code held as source, script, class text or binary with a checksum,
 * and an author and organization. Four foreign keys tie each row to users, organizations and two
 * status lookup tables, so those tables must already exist when this step runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        private void Up_232(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // DBID is an identity column seeded at 1 with step 1, so the server numbers rows 1, 2,
            // 3 and inserts must not supply it. UUID and every int or bit column are non-null with
            // no default, so inserts must give them values. For code_script, code_class and both
            // binary columns the SQL type stays nvarchar(max) or varbinary(max), and the 262144
            // and 16777216 limits are recorded only as model metadata.
            migrationBuilder.CreateTable(
                name: "App",
                columns: table => new
                {
                    DBID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    UUID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    status_id = table.Column<global::System.Int32>(type: "int", nullable: false),
                    status_category_id = table.Column<global::System.Int32>(type: "int", nullable: false),
                    blocked = table.Column<global::System.Boolean>(type: "bit", nullable: false),
                    version_no = table.Column<global::System.Int32>(type: "int", nullable: false),
                    state = table.Column<global::System.Int32>(type: "int", nullable: false),
                    name = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    code_language_id = table.Column<global::System.Int32>(type: "int", nullable: false),
                    code_source = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    code_entrypoint = table.Column<global::System.Int32>(type: "int", nullable: false),
                    code_script = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    code_class = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    code_binary = table.Column<global::System.Byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    code_binary_checksum = table.Column<global::System.Byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    min_runtimes = table.Column<global::System.Int32>(type: "int", nullable: false),
                    authorship_author_id = table.Column<long>(type: "bigint", nullable: false),
                    authorship_organization_id = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key sits on the server-generated DBID rather than on UUID.
                    table.PrimaryKey("PK_App", x => x.DBID);
                    // authorship_author_id must match an existing User.DBID, and since the column
                    // is non-null every App row needs an author.
                    table.ForeignKey(
                        name: "FK_App_App_authorship_author_id",
                        column: x => x.authorship_author_id,
                        principalTable: "User",
                        principalColumn: "DBID");
                    // authorship_organization_id must likewise name an existing Organization row
                    // through its DBID.
                    table.ForeignKey(
                        name: "FK_App_Organization_authorship_organization_id",
                        column: x => x.authorship_organization_id,
                        principalTable: "Organization",
                        principalColumn: "DBID");
                    // Unlike User and Organization, the status lookup tables are keyed by a column
                    // named "id".
                    table.ForeignKey(
                        name: "FK_App_Status_Categories_status_category_id",
                        column: x => x.status_category_id,
                        principalTable: "Status_Categories",
                        principalColumn: "id");
                    // status_id and status_category_id are separate keys, each checked only
                    // against its own lookup table.
                    table.ForeignKey(
                        name: "FK_App_Status_Codes_status_id",
                        column: x => x.status_id,
                        principalTable: "Status_Codes",
                        principalColumn: "id");
                });
        }
    }
}
