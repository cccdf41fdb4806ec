#pragma warning disable 1591

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        private void Up_22D(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates30",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("MySql:ValueGenerationStrategy", global::Microsoft.EntityFrameworkCore.Metadata.MySqlValueGenerationStrategy.IdentityColumn),
                    CreationDateUTC = table.Column<int>(type: "int", nullable: false),
                    CreationDateLocal = table.Column<int>(type: "int", nullable: false),
                    LastUpdateDateUTC = table.Column<int>(type: "int", nullable: false),
                    LastUpdateDateLocal = table.Column<int>(type: "int", nullable: false),
                    GlobalTag = table.Column<int>(type: "int", nullable: false),
                    TargetState = table.Column<int>(type: "int", nullable: false),
                    State = table.Column<int>(type: "int", nullable: false),
                    StateStartDateUTC = table.Column<int>(type: "int", nullable: false),
                    StateStartDateLocal = table.Column<int>(type: "int", nullable: false),
                    StateStartDurationSeconds = table.Column<int>(type: "int", nullable: false),
                    StateAccumulatedDurationSeconds = table.Column<int>(type: "int", nullable: false),
                    StateRepetitions = table.Column<int>(type: "int", nullable: false),
                    FSMDefinitionJSON = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FSMId = table.Column<global::System.Guid>(type: "char(36)", nullable: true, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates30", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates30_AppFSMMachines30_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines30",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });
                        migrationBuilder.CreateTable(
                name: "AppFSMMachineTag30",
                columns: table => new
                {
                    FSMId = table.Column<global::System.Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag30", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag30_AppFSMBucketTags30_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags30",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag30_AppFSMMachines30_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines30",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });
                }
    }
}
