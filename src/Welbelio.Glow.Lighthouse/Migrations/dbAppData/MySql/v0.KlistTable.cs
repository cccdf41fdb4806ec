using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_86(MigrationBuilder migrationBuilder)
        {
            // Pomelo stores muid as 36-character Guid text with ascii_general_ci, so comparisons
            // on it ignore case. Under utf8mb4, the 32 in varchar(32) on k counts characters,
            // which is up to 128 bytes. The maxLength values on the text and longblob columns are
            // model metadata and do not resize those column types. Every reference, flag and time
            // column is non-nullable, so inserts must supply values.
            migrationBuilder.CreateTable(
                name: "_klist",
                columns: table => new
                {
                    d = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    muid = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    ti = table.Column<int>(type: "int", nullable: false),
                    tu = table.Column<int>(type: "int", nullable: false),
                    st = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    si = table.Column<int>(type: "int", nullable: false),
                    di = table.Column<int>(type: "int", nullable: false),
                    k = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    id = table.Column<int>(type: "int", nullable: false),
                    ilt = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    cs = table.Column<int>(type: "int", nullable: false),
                    cgt = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    cik = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    cck = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    cccsr = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    i_ut = table.Column<int>(type: "int", nullable: false),
                    _ics_ut = table.Column<long>(type: "bigint", nullable: false),
                    _iire_ut = table.Column<long>(type: "bigint", nullable: false)
                });
        }
        /// <inheritdoc />
        private void Down_86(MigrationBuilder migrationBuilder)
        {
            // Rolling back removes every stored key and certificate row along with the table.
            migrationBuilder.DropTable(
                name: "_klist");
        }
    }
}
