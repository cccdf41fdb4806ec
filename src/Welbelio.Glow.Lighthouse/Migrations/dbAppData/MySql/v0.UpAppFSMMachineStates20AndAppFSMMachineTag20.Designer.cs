#pragma warning disable 1591

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        private void Up_16D(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates20",
                columns: table => new
                {
                    Id = table.Column<global::System.Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    FSMId = table.Column<global::System.Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates20", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates20_AppFSMMachines20_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines20",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag20",
                columns: table => new
                {
                    FSMId = table.Column<global::System.Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    ClientHandle = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag20", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag20_AppFSMBucketTags20_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags20",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag20_AppFSMMachines20_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines20",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
