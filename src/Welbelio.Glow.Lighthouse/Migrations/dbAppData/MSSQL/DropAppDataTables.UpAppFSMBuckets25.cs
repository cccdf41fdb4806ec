/*
 * Creates the AppFSMBuckets25 table on SQL Server as one private step, Up_14, of the partial
 * DropAppDataTables migration, defining its columns and primary key.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_14(MigrationBuilder migrationBuilder)
        {
            // Id is a bigint identity starting at 1 and stepping by 1, so rows get 1, 2, 3 and so
            // on; only Id, App_Bucket, App_ReadOnly and AppChildren_Readable reject nulls, and
            // App_PackageUID's 450 characters equal 900 bytes in nvarchar.
            migrationBuilder.CreateTable(
                name: "AppFSMBuckets25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    ServerSideDir = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    ServerSideLinkDir = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    ClientSideDir = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    hrefInClientSide = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    ClientSide_UID = table.Column<long>(type: "bigint", nullable: true),
                    Server_Address = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    App_PackageUID = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    App_Bucket = table.Column<int>(type: "int", nullable: false),
                    App_ReadOnly = table.Column<bool>(type: "bit", nullable: false),
                    AppChildren_Readable = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key on Id is named PK_AppFSMBuckets25, and SQL Server makes a primary
                    // key clustered unless told otherwise.
                    table.PrimaryKey("PK_AppFSMBuckets25", x => x.Id);
                });
        }
    }
}
