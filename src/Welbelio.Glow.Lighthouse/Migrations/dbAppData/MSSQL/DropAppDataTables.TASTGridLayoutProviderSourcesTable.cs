using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_96(MigrationBuilder migrationBuilder)
        {
            // Each column's explicit SQL type decides what the database stores. For the
            // nvarchar(max) and varbinary(max) columns, the maxLength value is kept only as model
            // metadata and is not enforced by the server. C1 to C4 and ObjectComment are capped by
            // their declared nvarchar length, so a 33-character value does not fit in C1. The
            // non-null columns get no default, so every insert must supply them; among the numeric
            // columns only I11 and I15 accept null.
            migrationBuilder.CreateTable(
                name: "t_ASTGridLayoutProviderSources",
                columns: table => new
                {
                    Oid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    sys_ctime = table.Column<long>(type: "bigint", nullable: false),
                    ObjectStatus = table.Column<int>(type: "int", nullable: false),
                    ObjectStatus2 = table.Column<int>(type: "int", nullable: false),
                    MetaFlags = table.Column<int>(type: "int", nullable: false),
                    MetaFlags2 = table.Column<int>(type: "int", nullable: false),
                    sys_mtime = table.Column<long>(type: "bigint", nullable: false),
                    ObjectDescription = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    ObjectData = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    ObjectType = table.Column<int>(type: "int", nullable: false),
                    ObjectData2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    sys_itime = table.Column<long>(type: "bigint", nullable: false),
                    ObjectForeignRef = table.Column<int>(type: "int", nullable: false),
                    ObjectForeignRef2 = table.Column<int>(type: "int", nullable: false),
                    ObjectForeignRef3 = table.Column<int>(type: "int", nullable: false),
                    ObjectForeignRef4 = table.Column<int>(type: "int", nullable: false),
                    ObjectComment = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    I1 = table.Column<int>(type: "int", nullable: false),
                    D1 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    D2 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    C1 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    C2 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    C3 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    C4 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    I10 = table.Column<long>(type: "bigint", nullable: false),
                    I11 = table.Column<long>(type: "bigint", nullable: true),
                    I12 = table.Column<long>(type: "bigint", nullable: false),
                    I13 = table.Column<long>(type: "bigint", nullable: false),
                    I14 = table.Column<long>(type: "bigint", nullable: false),
                    I15 = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // Oid alone is the key, so each row needs a distinct Guid, and SQL Server
                    // makes this primary key clustered by default.
                    table.PrimaryKey("PK_t_ASTGridLayoutProviderSources", x => x.Oid);
                });
        }

        /// <inheritdoc />
        private void Down_96(MigrationBuilder migrationBuilder)
        {
            // Drops the whole table with its rows, undoing Up_96, so any data written since is
            // lost.
            migrationBuilder.DropTable(
                name: "t_ASTGridLayoutProviderSources");
        }
    }
}
