/*
 * Adds one step pair to the partial DropAppDataTables migration for SQL Server: Up_17 creates the
 * AppFSMBuckets table and Down_17 drops it again, so that applying and then reverting the step
 * leaves the schema as it was before.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_17(MigrationBuilder migrationBuilder)
        {
            // Id is a bigint identity that starts at 1 and increases by 1, and it is the primary
            // key PK_AppFSMBuckets34. _ext_per and the three bit columns are non-nullable and have
            // no default, so each insert must supply them. _ext_e24bf712 has an explicit
            // nvarchar(max) type, so its 4096 maxLength sets no limit in the table itself.
            _ = migrationBuilder.CreateTable(
                name: "AppFSMBuckets",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    _ext_d5ff424f = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    _ext_ab58f5d6 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    _ext_des = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    _ext_e24bf712 = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    _ext_id = table.Column<long>(type: "bigint", nullable: true),
                    _ext_name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    _ext_owr = table.Column<string>(type: "nvarchar(450)", nullable: true),
                    _ext_per = table.Column<int>(type: "int", nullable: false),
                    _ext_ret = table.Column<bool>(type: "bit", nullable: false),
                    _ext_vb6 = table.Column<bool>(type: "bit", nullable: false),
                    _ext_vis = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table => table.PrimaryKey("PK_AppFSMBuckets34", x => x.Id));
        }

        /// <inheritdoc />
        private void Down_17(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by dropping the table it created, with every stored row.
            _ = migrationBuilder.DropTable(
                name: "AppFSMBuckets");
        }
    }
}
