using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_105(MigrationBuilder migrationBuilder)
        {
            // Creates the table with utf8mb4 as its character set. SPID keeps the Guid in its
            // 36-character text form (32 hex digits plus 4 hyphens) under an ASCII collation, so
            // each character takes one byte.
            migrationBuilder.CreateTable(
                name: "AppDataEntities",
                columns: table => new
                {
                    kID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    SPID = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    JSDBVersion = table.Column<int>(type: "int", nullable: false),
                    JSDBRowVersion = table.Column<int>(type: "int", nullable: false),
                    Dirty = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    LastModificationTime = table.Column<int>(type: "int", nullable: false),
                    CreationTime = table.Column<int>(type: "int", nullable: false),
                    Tag = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    OwnerID = table.Column<int>(type: "int", nullable: false),
                    TypeFullName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    TypeInfoBlockID = table.Column<int>(type: "int", nullable: false),
                    TypeInfoJson = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    TypeInfoFullJson = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    DataBlob = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    DataSearchIndex = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    v_Import = table.Column<int>(type: "int", nullable: false),
                    v_LegacyID = table.Column<long>(type: "bigint", nullable: false),
                    v_LegacyDatabase = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // kID is the only key, and MySQL fills it as an identity column, so inserts
                    // leave it unset. SPID has no uniqueness constraint here.
                    table.PrimaryKey("PK_AppDataEntities", x => x.kID);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // A plain, non-unique index, so rows may share a Tag or leave it null. Tag is
            // varchar(32), short enough to index whole, unlike the TEXT columns.
            migrationBuilder.CreateIndex(
                name: "IDX_AppDataEntities_Tag",
                table: "AppDataEntities",
                column: "Tag");
        }

        /// <inheritdoc />
        private void Down_105(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its Tag index and every stored row.
            migrationBuilder.DropTable(
                name: "AppDataEntities");
        }
    }
}
