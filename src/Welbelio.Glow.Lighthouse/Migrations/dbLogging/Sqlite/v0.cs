using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbLogging.Sqlite
{
    /// <seealso cref="Microsoft.EntityFrameworkCore.Migrations.Migration" />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "JobRunLogs",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    JobId = table.Column<long>(type: "INTEGER", nullable: false),
                    QuantumSpaceId = table.Column<long>(type: "INTEGER", nullable: true),
                    UserId = table.Column<long>(type: "INTEGER", nullable: true),
                    StartedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    Started = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Duration = table.Column<int>(type: "INTEGER", nullable: false),
                    ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    ResultMessage = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    ResultData = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true),
                    ResultException = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_JobRunLogs", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "LogEntryMetadata",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceName = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    ModuleName = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    ActionName = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    EntityType = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    EntityId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    OrphanLogsCuttoffTicks = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryMetadata", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsAppData",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsAppData", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsCategory",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 4000, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsCategory", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsEntryProtocol",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsEntryProtocol", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsEntryResource",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsEntryResource", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsException",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    CompressedString = table.Column<byte[]>(type: "BLOB", maxLength: 65536, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsException", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsExitResult",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsExitResult", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsMessage",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    CompressedString = table.Column<byte[]>(type: "BLOB", maxLength: 65536, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsMessage", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsPropertyKey",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsPropertyKey", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsPropertyValue",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    CompressedString = table.Column<byte[]>(type: "BLOB", maxLength: 65536, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsPropertyValue", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsRouteLookup",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 4000, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsRouteLookup", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsState",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    CompressedString = table.Column<byte[]>(type: "BLOB", maxLength: 65536, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsState", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsStateType",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 4000, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsStateType", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "StringsTag",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Hashcode1 = table.Column<long>(type: "INTEGER", nullable: false),
                    Hashcode2 = table.Column<long>(type: "INTEGER", nullable: false),
                    String = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_StringsTag", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Rays0",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays0", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays0_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays0_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays1",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays1", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays1_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays1_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays10",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays10", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays10_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays10_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays11",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays11", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays11_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays11_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays12",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays12", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays12_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays12_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays13",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays13", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays13_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays13_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays14",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays14", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays14_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays14_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays15",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays15", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays15_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays15_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays16",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays16", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays16_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays16_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays17",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays17", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays17_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays17_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays18",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays18", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays18_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays18_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays19",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays19", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays19_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays19_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays2",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays2", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays2_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays2_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays20",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays20", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays20_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays20_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays21",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays21", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays21_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays21_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays22",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays22", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays22_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays22_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays23",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays23", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays23_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays23_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays24",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays24", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays24_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays24_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays25", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays25_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays25_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays26",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays26", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays26_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays26_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays27",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays27", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays27_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays27_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays28",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays28", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays28_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays28_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays29",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays29", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays29_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays29_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays3",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays3", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays3_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays3_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays30",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays30", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays30_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays30_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays31",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays31", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays31_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays31_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays32",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays32", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays32_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays32_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays33",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays33", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays33_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays33_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays34",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays34", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays34_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays34_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays35",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays35", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays35_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays35_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays36",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays36", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays36_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays36_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays37",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays37", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays37_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays37_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays38",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays38", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays38_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays38_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays39",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays39", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays39_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays39_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays4",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays4", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays4_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays4_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays40",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays40", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays40_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays40_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays41",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays41", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays41_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays41_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays42",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays42", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays42_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays42_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays43",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays43", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays43_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays43_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays44",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays44", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays44_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays44_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays45",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays45", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays45_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays45_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays46",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays46", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays46_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays46_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays47",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays47", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays47_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays47_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays48",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays48", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays48_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays48_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays49",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays49", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays49_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays49_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays5",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays5", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays5_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays5_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays6",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays6", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays6_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays6_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays7",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays7", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays7_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays7_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays8",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays8", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays8_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays8_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "Rays9",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<string>(type: "TEXT", maxLength: 32, nullable: false),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<byte>(type: "INTEGER", nullable: false),
                    ClientId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    SourceIP = table.Column<string>(type: "TEXT", maxLength: 64, nullable: true),
                    Flags = table.Column<int>(type: "INTEGER", nullable: false),
                    IsOrphan = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeploymentId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogEntriesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserIdId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserNameId = table.Column<int>(type: "INTEGER", nullable: true),
                    App_UserEmailId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ProtocolId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_ResourceId = table.Column<int>(type: "INTEGER", nullable: true),
                    Entry_Method = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultCode = table.Column<int>(type: "INTEGER", nullable: false),
                    Exit_ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    Exit_ProcessingDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    Exit_TotalDuration = table.Column<uint>(type: "INTEGER", nullable: false),
                    RouteLookup1Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup2Id = table.Column<int>(type: "INTEGER", nullable: true),
                    RouteLookup3Id = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Rays9", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Rays9_StringsAppData_App_UserEmailId",
                        column: x => x.App_UserEmailId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsAppData_App_UserIdId",
                        column: x => x.App_UserIdId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsAppData_App_UserNameId",
                        column: x => x.App_UserNameId,
                        principalTable: "StringsAppData",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsEntryProtocol_Entry_ProtocolId",
                        column: x => x.Entry_ProtocolId,
                        principalTable: "StringsEntryProtocol",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsEntryResource_Entry_ResourceId",
                        column: x => x.Entry_ResourceId,
                        principalTable: "StringsEntryResource",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsExitResult_Exit_ResultId",
                        column: x => x.Exit_ResultId,
                        principalTable: "StringsExitResult",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsRouteLookup_RouteLookup1Id",
                        column: x => x.RouteLookup1Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsRouteLookup_RouteLookup2Id",
                        column: x => x.RouteLookup2Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsRouteLookup_RouteLookup3Id",
                        column: x => x.RouteLookup3Id,
                        principalTable: "StringsRouteLookup",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_Rays9_StringsTag_TagId",
                        column: x => x.TagId,
                        principalTable: "StringsTag",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries0",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries0", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries0_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries0_Rays0_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries0_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries0_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries0_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries0_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries0_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries1",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries1", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries1_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries1_Rays1_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries1_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries1_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries1_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries1_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries1_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries10",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries10", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries10_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries10_Rays10_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries10_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries10_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries10_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries10_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries10_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries11",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries11", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries11_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries11_Rays11_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays11",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries11_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries11_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries11_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries11_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries11_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries12",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries12", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries12_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries12_Rays12_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays12",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries12_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries12_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries12_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries12_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries12_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries13",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries13", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries13_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries13_Rays13_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries13_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries13_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries13_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries13_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries13_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries14",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries14", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries14_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries14_Rays14_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries14_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries14_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries14_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries14_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries14_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries15",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries15", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries15_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries15_Rays15_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries15_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries15_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries15_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries15_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries15_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries16",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries16", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries16_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries16_Rays16_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries16_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries16_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries16_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries16_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries16_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries17",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries17", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries17_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries17_Rays17_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries17_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries17_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries17_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries17_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries17_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries18",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries18", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries18_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries18_Rays18_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries18_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries18_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries18_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries18_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries18_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries19",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries19", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries19_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries19_Rays19_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries19_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries19_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries19_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries19_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries19_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries2",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries2", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries2_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries2_Rays2_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries2_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries2_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries2_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries2_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries2_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries20",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries20", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries20_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries20_Rays20_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays20",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries20_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries20_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries20_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries20_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries20_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries21",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries21", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries21_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries21_Rays21_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays21",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries21_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries21_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries21_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries21_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries21_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries22",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries22", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries22_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries22_Rays22_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries22_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries22_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries22_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries22_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries22_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries23",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries23", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries23_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries23_Rays23_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries23_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries23_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries23_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries23_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries23_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries24",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries24", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries24_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries24_Rays24_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries24_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries24_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries24_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries24_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries24_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries25", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries25_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries25_Rays25_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries25_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries25_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries25_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries25_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries25_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries26",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries26", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries26_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries26_Rays26_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries26_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries26_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries26_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries26_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries26_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries27",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries27", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries27_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries27_Rays27_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries27_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries27_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries27_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries27_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries27_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries28",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries28", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries28_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries28_Rays28_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries28_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries28_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries28_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries28_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries28_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries29",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries29", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries29_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries29_Rays29_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries29_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries29_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries29_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries29_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries29_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries3",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries3", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries3_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries3_Rays3_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries3_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries3_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries3_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries3_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries3_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries30",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries30", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries30_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries30_Rays30_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries30_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries30_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries30_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries30_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries30_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries31",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries31", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries31_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries31_Rays31_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries31_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries31_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries31_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries31_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries31_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries32",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries32", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries32_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries32_Rays32_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries32_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries32_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries32_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries32_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries32_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries33",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries33", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries33_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries33_Rays33_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries33_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries33_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries33_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries33_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries33_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries34",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries34", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries34_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries34_Rays34_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries34_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries34_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries34_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries34_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries34_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries35",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries35", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries35_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries35_Rays35_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries35_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries35_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries35_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries35_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries35_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries36",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries36", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries36_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries36_Rays36_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays36",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries36_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries36_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries36_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries36_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries36_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries37",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries37", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries37_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries37_Rays37_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries37_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries37_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries37_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries37_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries37_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries38",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries38", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries38_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries38_Rays38_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries38_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries38_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries38_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries38_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries38_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries39",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries39", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries39_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries39_Rays39_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries39_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries39_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries39_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries39_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries39_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries4",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries4", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries4_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries4_Rays4_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries4_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries4_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries4_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries4_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries4_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries40",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries40", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries40_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries40_Rays40_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries40_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries40_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries40_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries40_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries40_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries41",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries41", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries41_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries41_Rays41_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries41_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries41_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries41_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries41_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries41_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries42",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries42", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries42_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries42_Rays42_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries42_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries42_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries42_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries42_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries42_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries43",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries43", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries43_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries43_Rays43_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries43_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries43_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries43_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries43_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries43_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries44",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries44", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries44_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries44_Rays44_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries44_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries44_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries44_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries44_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries44_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries45",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries45", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries45_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries45_Rays45_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries45_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries45_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries45_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries45_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries45_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries46",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries46", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries46_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries46_Rays46_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries46_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries46_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries46_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries46_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries46_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries47",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries47", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries47_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries47_Rays47_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries47_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries47_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries47_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries47_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries47_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries48",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries48", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries48_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries48_Rays48_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries48_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries48_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries48_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries48_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries48_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries49",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries49", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries49_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries49_Rays49_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries49_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries49_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries49_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries49_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries49_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries5",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries5", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries5_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries5_Rays5_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries5_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries5_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries5_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries5_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries5_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries6",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries6", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries6_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries6_Rays6_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries6_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries6_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries6_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries6_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries6_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries7",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries7", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries7_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries7_Rays7_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries7_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries7_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries7_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries7_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries7_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries8",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries8", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries8_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries8_Rays8_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries8_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries8_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries8_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries8_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries8_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntries9",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    RayId = table.Column<long>(type: "INTEGER", nullable: false),
                    MetadataId = table.Column<int>(type: "INTEGER", nullable: false),
                    Flags = table.Column<short>(type: "INTEGER", nullable: false),
                    OperationId = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    TimestampTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PhotonId_Nonce = table.Column<uint>(type: "INTEGER", nullable: false),
                    LogLevel = table.Column<int>(type: "INTEGER", nullable: false),
                    Scope_Id = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_ParentId = table.Column<uint>(type: "INTEGER", nullable: false),
                    Scope_Value = table.Column<string>(type: "TEXT", maxLength: 512, nullable: true),
                    Event_Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Event_Name = table.Column<string>(type: "TEXT", maxLength: 128, nullable: true),
                    CategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    MessageId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateId = table.Column<long>(type: "INTEGER", nullable: true),
                    StateTypeId = table.Column<int>(type: "INTEGER", nullable: true),
                    ExceptionId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntries9", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntries9_LogEntryMetadata_MetadataId",
                        column: x => x.MetadataId,
                        principalTable: "LogEntryMetadata",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries9_Rays9_RayId",
                        column: x => x.RayId,
                        principalTable: "Rays9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntries9_StringsCategory_CategoryId",
                        column: x => x.CategoryId,
                        principalTable: "StringsCategory",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries9_StringsException_ExceptionId",
                        column: x => x.ExceptionId,
                        principalTable: "StringsException",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries9_StringsMessage_MessageId",
                        column: x => x.MessageId,
                        principalTable: "StringsMessage",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries9_StringsStateType_StateTypeId",
                        column: x => x.StateTypeId,
                        principalTable: "StringsStateType",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntries9_StringsState_StateId",
                        column: x => x.StateId,
                        principalTable: "StringsState",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty0",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty0", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty0_LogEntries0_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries0",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty0_Rays0_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays0",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty0_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty0_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty1",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty1", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty1_LogEntries1_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries1",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty1_Rays1_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays1",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty1_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty1_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty10",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty10", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty10_LogEntries10_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries10",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty10_Rays10_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays10",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty10_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty10_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty11",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty11", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty11_LogEntries11_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries11",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty11_Rays11_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays11",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty11_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty11_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty12",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty12", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty12_LogEntries12_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries12",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty12_Rays12_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays12",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty12_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty12_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty13",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty13", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty13_LogEntries13_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries13",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty13_Rays13_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays13",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty13_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty13_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty14",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty14", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty14_LogEntries14_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries14",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty14_Rays14_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays14",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty14_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty14_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty15",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty15", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty15_LogEntries15_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries15",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty15_Rays15_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays15",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty15_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty15_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty16",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty16", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty16_LogEntries16_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries16",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty16_Rays16_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays16",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty16_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty16_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty17",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty17", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty17_LogEntries17_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries17",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty17_Rays17_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays17",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty17_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty17_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty18",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty18", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty18_LogEntries18_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries18",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty18_Rays18_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays18",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty18_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty18_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty19",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty19", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty19_LogEntries19_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries19",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty19_Rays19_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays19",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty19_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty19_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty2",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty2", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty2_LogEntries2_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries2",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty2_Rays2_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays2",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty2_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty2_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty20",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty20", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty20_LogEntries20_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries20",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty20_Rays20_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays20",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty20_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty20_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty21",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty21", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty21_LogEntries21_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries21",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty21_Rays21_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays21",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty21_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty21_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty22",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty22", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty22_LogEntries22_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty22_Rays22_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays22",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty22_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty22_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty23",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty23", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty23_LogEntries23_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty23_Rays23_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays23",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty23_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty23_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty24",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty24", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty24_LogEntries24_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty24_Rays24_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays24",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty24_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty24_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty25", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty25_LogEntries25_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty25_Rays25_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays25",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty25_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty25_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty26",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty26", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty26_LogEntries26_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries26",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty26_Rays26_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays26",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty26_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty26_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty27",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty27", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty27_LogEntries27_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries27",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty27_Rays27_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays27",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty27_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty27_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty28",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty28", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty28_LogEntries28_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries28",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty28_Rays28_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays28",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty28_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty28_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty29",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty29", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty29_LogEntries29_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries29",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty29_Rays29_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays29",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty29_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty29_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty3",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty3", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty3_LogEntries3_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty3_Rays3_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays3",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty3_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty3_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty30",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty30", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty30_LogEntries30_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries30",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty30_Rays30_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays30",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty30_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty30_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty31",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty31", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty31_LogEntries31_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries31",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty31_Rays31_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays31",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty31_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty31_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty32",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty32", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty32_LogEntries32_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries32",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty32_Rays32_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays32",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty32_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty32_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty33",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty33", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty33_LogEntries33_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries33",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty33_Rays33_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays33",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty33_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty33_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty34",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty34", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty34_LogEntries34_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty34_Rays34_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays34",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty34_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty34_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty35",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty35", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty35_LogEntries35_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty35_Rays35_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays35",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty35_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty35_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty36",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty36", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty36_LogEntries36_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries36",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty36_Rays36_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays36",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty36_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty36_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty37",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty37", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty37_LogEntries37_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries37",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty37_Rays37_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays37",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty37_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty37_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty38",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty38", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty38_LogEntries38_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries38",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty38_Rays38_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays38",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty38_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty38_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty39",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty39", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty39_LogEntries39_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries39",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty39_Rays39_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays39",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty39_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty39_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty4",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty4", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty4_LogEntries4_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries4",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty4_Rays4_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays4",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty4_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty4_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty40",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty40", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty40_LogEntries40_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries40",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty40_Rays40_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays40",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty40_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty40_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty41",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty41", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty41_LogEntries41_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries41",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty41_Rays41_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays41",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty41_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty41_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty42",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty42", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty42_LogEntries42_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries42",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty42_Rays42_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays42",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty42_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty42_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty43",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty43", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty43_LogEntries43_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty43_Rays43_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays43",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty43_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty43_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty44",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty44", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty44_LogEntries44_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries44",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty44_Rays44_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays44",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty44_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty44_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty45",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty45", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty45_LogEntries45_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries45",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty45_Rays45_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays45",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty45_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty45_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty46",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty46", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty46_LogEntries46_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries46",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty46_Rays46_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays46",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty46_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty46_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty47",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty47", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty47_LogEntries47_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty47_Rays47_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays47",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty47_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty47_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty48",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty48", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty48_LogEntries48_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries48",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty48_Rays48_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays48",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty48_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty48_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty49",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty49", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty49_LogEntries49_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries49",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty49_Rays49_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays49",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty49_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty49_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty5",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty5", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty5_LogEntries5_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries5",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty5_Rays5_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays5",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty5_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty5_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty6",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty6", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty6_LogEntries6_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries6",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty6_Rays6_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays6",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty6_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty6_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty7",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty7", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty7_LogEntries7_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty7_Rays7_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays7",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty7_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty7_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty8",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty8", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty8_LogEntries8_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries8",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty8_Rays8_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays8",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty8_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty8_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateTable(
                name: "LogEntryProperty9",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LogEntryId = table.Column<long>(type: "INTEGER", nullable: false),
                    LogRayId = table.Column<long>(type: "INTEGER", nullable: false),
                    KeyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ValueId = table.Column<long>(type: "INTEGER", nullable: true),
                    NumValue = table.Column<float>(type: "REAL", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LogEntryProperty9", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty9_LogEntries9_LogEntryId",
                        column: x => x.LogEntryId,
                        principalTable: "LogEntries9",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_LogEntryProperty9_Rays9_LogRayId",
                        column: x => x.LogRayId,
                        principalTable: "Rays9",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty9_StringsPropertyKey_KeyId",
                        column: x => x.KeyId,
                        principalTable: "StringsPropertyKey",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_LogEntryProperty9_StringsPropertyValue_ValueId",
                        column: x => x.ValueId,
                        principalTable: "StringsPropertyValue",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries0_CategoryId",
                table: "LogEntries0",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries0_ExceptionId",
                table: "LogEntries0",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries0_MessageId",
                table: "LogEntries0",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries0_MetadataId",
                table: "LogEntries0",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries0_RayId",
                table: "LogEntries0",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries0_StateId",
                table: "LogEntries0",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries0_StateTypeId",
                table: "LogEntries0",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries1_CategoryId",
                table: "LogEntries1",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries1_ExceptionId",
                table: "LogEntries1",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries1_MessageId",
                table: "LogEntries1",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries1_MetadataId",
                table: "LogEntries1",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries1_RayId",
                table: "LogEntries1",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries1_StateId",
                table: "LogEntries1",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries1_StateTypeId",
                table: "LogEntries1",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries10_CategoryId",
                table: "LogEntries10",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries10_ExceptionId",
                table: "LogEntries10",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries10_MessageId",
                table: "LogEntries10",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries10_MetadataId",
                table: "LogEntries10",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries10_RayId",
                table: "LogEntries10",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries10_StateId",
                table: "LogEntries10",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries10_StateTypeId",
                table: "LogEntries10",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries11_CategoryId",
                table: "LogEntries11",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries11_ExceptionId",
                table: "LogEntries11",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries11_MessageId",
                table: "LogEntries11",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries11_MetadataId",
                table: "LogEntries11",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries11_RayId",
                table: "LogEntries11",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries11_StateId",
                table: "LogEntries11",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries11_StateTypeId",
                table: "LogEntries11",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries12_CategoryId",
                table: "LogEntries12",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries12_ExceptionId",
                table: "LogEntries12",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries12_MessageId",
                table: "LogEntries12",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries12_MetadataId",
                table: "LogEntries12",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries12_RayId",
                table: "LogEntries12",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries12_StateId",
                table: "LogEntries12",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries12_StateTypeId",
                table: "LogEntries12",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries13_CategoryId",
                table: "LogEntries13",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries13_ExceptionId",
                table: "LogEntries13",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries13_MessageId",
                table: "LogEntries13",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries13_MetadataId",
                table: "LogEntries13",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries13_RayId",
                table: "LogEntries13",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries13_StateId",
                table: "LogEntries13",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries13_StateTypeId",
                table: "LogEntries13",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries14_CategoryId",
                table: "LogEntries14",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries14_ExceptionId",
                table: "LogEntries14",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries14_MessageId",
                table: "LogEntries14",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries14_MetadataId",
                table: "LogEntries14",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries14_RayId",
                table: "LogEntries14",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries14_StateId",
                table: "LogEntries14",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries14_StateTypeId",
                table: "LogEntries14",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries15_CategoryId",
                table: "LogEntries15",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries15_ExceptionId",
                table: "LogEntries15",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries15_MessageId",
                table: "LogEntries15",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries15_MetadataId",
                table: "LogEntries15",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries15_RayId",
                table: "LogEntries15",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries15_StateId",
                table: "LogEntries15",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries15_StateTypeId",
                table: "LogEntries15",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries16_CategoryId",
                table: "LogEntries16",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries16_ExceptionId",
                table: "LogEntries16",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries16_MessageId",
                table: "LogEntries16",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries16_MetadataId",
                table: "LogEntries16",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries16_RayId",
                table: "LogEntries16",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries16_StateId",
                table: "LogEntries16",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries16_StateTypeId",
                table: "LogEntries16",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries17_CategoryId",
                table: "LogEntries17",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries17_ExceptionId",
                table: "LogEntries17",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries17_MessageId",
                table: "LogEntries17",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries17_MetadataId",
                table: "LogEntries17",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries17_RayId",
                table: "LogEntries17",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries17_StateId",
                table: "LogEntries17",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries17_StateTypeId",
                table: "LogEntries17",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries18_CategoryId",
                table: "LogEntries18",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries18_ExceptionId",
                table: "LogEntries18",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries18_MessageId",
                table: "LogEntries18",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries18_MetadataId",
                table: "LogEntries18",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries18_RayId",
                table: "LogEntries18",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries18_StateId",
                table: "LogEntries18",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries18_StateTypeId",
                table: "LogEntries18",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries19_CategoryId",
                table: "LogEntries19",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries19_ExceptionId",
                table: "LogEntries19",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries19_MessageId",
                table: "LogEntries19",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries19_MetadataId",
                table: "LogEntries19",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries19_RayId",
                table: "LogEntries19",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries19_StateId",
                table: "LogEntries19",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries19_StateTypeId",
                table: "LogEntries19",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries2_CategoryId",
                table: "LogEntries2",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries2_ExceptionId",
                table: "LogEntries2",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries2_MessageId",
                table: "LogEntries2",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries2_MetadataId",
                table: "LogEntries2",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries2_RayId",
                table: "LogEntries2",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries2_StateId",
                table: "LogEntries2",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries2_StateTypeId",
                table: "LogEntries2",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries20_CategoryId",
                table: "LogEntries20",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries20_ExceptionId",
                table: "LogEntries20",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries20_MessageId",
                table: "LogEntries20",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries20_MetadataId",
                table: "LogEntries20",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries20_RayId",
                table: "LogEntries20",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries20_StateId",
                table: "LogEntries20",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries20_StateTypeId",
                table: "LogEntries20",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries21_CategoryId",
                table: "LogEntries21",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries21_ExceptionId",
                table: "LogEntries21",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries21_MessageId",
                table: "LogEntries21",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries21_MetadataId",
                table: "LogEntries21",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries21_RayId",
                table: "LogEntries21",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries21_StateId",
                table: "LogEntries21",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries21_StateTypeId",
                table: "LogEntries21",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries22_CategoryId",
                table: "LogEntries22",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries22_ExceptionId",
                table: "LogEntries22",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries22_MessageId",
                table: "LogEntries22",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries22_MetadataId",
                table: "LogEntries22",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries22_RayId",
                table: "LogEntries22",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries22_StateId",
                table: "LogEntries22",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries22_StateTypeId",
                table: "LogEntries22",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries23_CategoryId",
                table: "LogEntries23",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries23_ExceptionId",
                table: "LogEntries23",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries23_MessageId",
                table: "LogEntries23",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries23_MetadataId",
                table: "LogEntries23",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries23_RayId",
                table: "LogEntries23",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries23_StateId",
                table: "LogEntries23",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries23_StateTypeId",
                table: "LogEntries23",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries24_CategoryId",
                table: "LogEntries24",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries24_ExceptionId",
                table: "LogEntries24",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries24_MessageId",
                table: "LogEntries24",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries24_MetadataId",
                table: "LogEntries24",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries24_RayId",
                table: "LogEntries24",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries24_StateId",
                table: "LogEntries24",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries24_StateTypeId",
                table: "LogEntries24",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries25_CategoryId",
                table: "LogEntries25",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries25_ExceptionId",
                table: "LogEntries25",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries25_MessageId",
                table: "LogEntries25",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries25_MetadataId",
                table: "LogEntries25",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries25_RayId",
                table: "LogEntries25",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries25_StateId",
                table: "LogEntries25",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries25_StateTypeId",
                table: "LogEntries25",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries26_CategoryId",
                table: "LogEntries26",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries26_ExceptionId",
                table: "LogEntries26",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries26_MessageId",
                table: "LogEntries26",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries26_MetadataId",
                table: "LogEntries26",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries26_RayId",
                table: "LogEntries26",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries26_StateId",
                table: "LogEntries26",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries26_StateTypeId",
                table: "LogEntries26",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries27_CategoryId",
                table: "LogEntries27",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries27_ExceptionId",
                table: "LogEntries27",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries27_MessageId",
                table: "LogEntries27",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries27_MetadataId",
                table: "LogEntries27",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries27_RayId",
                table: "LogEntries27",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries27_StateId",
                table: "LogEntries27",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries27_StateTypeId",
                table: "LogEntries27",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries28_CategoryId",
                table: "LogEntries28",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries28_ExceptionId",
                table: "LogEntries28",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries28_MessageId",
                table: "LogEntries28",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries28_MetadataId",
                table: "LogEntries28",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries28_RayId",
                table: "LogEntries28",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries28_StateId",
                table: "LogEntries28",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries28_StateTypeId",
                table: "LogEntries28",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries29_CategoryId",
                table: "LogEntries29",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries29_ExceptionId",
                table: "LogEntries29",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries29_MessageId",
                table: "LogEntries29",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries29_MetadataId",
                table: "LogEntries29",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries29_RayId",
                table: "LogEntries29",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries29_StateId",
                table: "LogEntries29",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries29_StateTypeId",
                table: "LogEntries29",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries3_CategoryId",
                table: "LogEntries3",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries3_ExceptionId",
                table: "LogEntries3",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries3_MessageId",
                table: "LogEntries3",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries3_MetadataId",
                table: "LogEntries3",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries3_RayId",
                table: "LogEntries3",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries3_StateId",
                table: "LogEntries3",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries3_StateTypeId",
                table: "LogEntries3",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries30_CategoryId",
                table: "LogEntries30",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries30_ExceptionId",
                table: "LogEntries30",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries30_MessageId",
                table: "LogEntries30",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries30_MetadataId",
                table: "LogEntries30",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries30_RayId",
                table: "LogEntries30",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries30_StateId",
                table: "LogEntries30",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries30_StateTypeId",
                table: "LogEntries30",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries31_CategoryId",
                table: "LogEntries31",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries31_ExceptionId",
                table: "LogEntries31",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries31_MessageId",
                table: "LogEntries31",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries31_MetadataId",
                table: "LogEntries31",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries31_RayId",
                table: "LogEntries31",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries31_StateId",
                table: "LogEntries31",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries31_StateTypeId",
                table: "LogEntries31",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries32_CategoryId",
                table: "LogEntries32",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries32_ExceptionId",
                table: "LogEntries32",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries32_MessageId",
                table: "LogEntries32",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries32_MetadataId",
                table: "LogEntries32",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries32_RayId",
                table: "LogEntries32",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries32_StateId",
                table: "LogEntries32",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries32_StateTypeId",
                table: "LogEntries32",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries33_CategoryId",
                table: "LogEntries33",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries33_ExceptionId",
                table: "LogEntries33",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries33_MessageId",
                table: "LogEntries33",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries33_MetadataId",
                table: "LogEntries33",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries33_RayId",
                table: "LogEntries33",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries33_StateId",
                table: "LogEntries33",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries33_StateTypeId",
                table: "LogEntries33",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries34_CategoryId",
                table: "LogEntries34",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries34_ExceptionId",
                table: "LogEntries34",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries34_MessageId",
                table: "LogEntries34",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries34_MetadataId",
                table: "LogEntries34",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries34_RayId",
                table: "LogEntries34",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries34_StateId",
                table: "LogEntries34",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries34_StateTypeId",
                table: "LogEntries34",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries35_CategoryId",
                table: "LogEntries35",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries35_ExceptionId",
                table: "LogEntries35",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries35_MessageId",
                table: "LogEntries35",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries35_MetadataId",
                table: "LogEntries35",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries35_RayId",
                table: "LogEntries35",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries35_StateId",
                table: "LogEntries35",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries35_StateTypeId",
                table: "LogEntries35",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries36_CategoryId",
                table: "LogEntries36",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries36_ExceptionId",
                table: "LogEntries36",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries36_MessageId",
                table: "LogEntries36",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries36_MetadataId",
                table: "LogEntries36",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries36_RayId",
                table: "LogEntries36",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries36_StateId",
                table: "LogEntries36",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries36_StateTypeId",
                table: "LogEntries36",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries37_CategoryId",
                table: "LogEntries37",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries37_ExceptionId",
                table: "LogEntries37",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries37_MessageId",
                table: "LogEntries37",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries37_MetadataId",
                table: "LogEntries37",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries37_RayId",
                table: "LogEntries37",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries37_StateId",
                table: "LogEntries37",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries37_StateTypeId",
                table: "LogEntries37",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries38_CategoryId",
                table: "LogEntries38",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries38_ExceptionId",
                table: "LogEntries38",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries38_MessageId",
                table: "LogEntries38",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries38_MetadataId",
                table: "LogEntries38",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries38_RayId",
                table: "LogEntries38",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries38_StateId",
                table: "LogEntries38",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries38_StateTypeId",
                table: "LogEntries38",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries39_CategoryId",
                table: "LogEntries39",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries39_ExceptionId",
                table: "LogEntries39",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries39_MessageId",
                table: "LogEntries39",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries39_MetadataId",
                table: "LogEntries39",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries39_RayId",
                table: "LogEntries39",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries39_StateId",
                table: "LogEntries39",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries39_StateTypeId",
                table: "LogEntries39",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries4_CategoryId",
                table: "LogEntries4",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries4_ExceptionId",
                table: "LogEntries4",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries4_MessageId",
                table: "LogEntries4",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries4_MetadataId",
                table: "LogEntries4",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries4_RayId",
                table: "LogEntries4",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries4_StateId",
                table: "LogEntries4",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries4_StateTypeId",
                table: "LogEntries4",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries40_CategoryId",
                table: "LogEntries40",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries40_ExceptionId",
                table: "LogEntries40",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries40_MessageId",
                table: "LogEntries40",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries40_MetadataId",
                table: "LogEntries40",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries40_RayId",
                table: "LogEntries40",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries40_StateId",
                table: "LogEntries40",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries40_StateTypeId",
                table: "LogEntries40",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries41_CategoryId",
                table: "LogEntries41",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries41_ExceptionId",
                table: "LogEntries41",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries41_MessageId",
                table: "LogEntries41",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries41_MetadataId",
                table: "LogEntries41",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries41_RayId",
                table: "LogEntries41",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries41_StateId",
                table: "LogEntries41",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries41_StateTypeId",
                table: "LogEntries41",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries42_CategoryId",
                table: "LogEntries42",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries42_ExceptionId",
                table: "LogEntries42",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries42_MessageId",
                table: "LogEntries42",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries42_MetadataId",
                table: "LogEntries42",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries42_RayId",
                table: "LogEntries42",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries42_StateId",
                table: "LogEntries42",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries42_StateTypeId",
                table: "LogEntries42",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries43_CategoryId",
                table: "LogEntries43",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries43_ExceptionId",
                table: "LogEntries43",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries43_MessageId",
                table: "LogEntries43",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries43_MetadataId",
                table: "LogEntries43",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries43_RayId",
                table: "LogEntries43",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries43_StateId",
                table: "LogEntries43",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries43_StateTypeId",
                table: "LogEntries43",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries44_CategoryId",
                table: "LogEntries44",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries44_ExceptionId",
                table: "LogEntries44",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries44_MessageId",
                table: "LogEntries44",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries44_MetadataId",
                table: "LogEntries44",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries44_RayId",
                table: "LogEntries44",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries44_StateId",
                table: "LogEntries44",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries44_StateTypeId",
                table: "LogEntries44",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries45_CategoryId",
                table: "LogEntries45",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries45_ExceptionId",
                table: "LogEntries45",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries45_MessageId",
                table: "LogEntries45",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries45_MetadataId",
                table: "LogEntries45",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries45_RayId",
                table: "LogEntries45",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries45_StateId",
                table: "LogEntries45",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries45_StateTypeId",
                table: "LogEntries45",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries46_CategoryId",
                table: "LogEntries46",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries46_ExceptionId",
                table: "LogEntries46",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries46_MessageId",
                table: "LogEntries46",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries46_MetadataId",
                table: "LogEntries46",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries46_RayId",
                table: "LogEntries46",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries46_StateId",
                table: "LogEntries46",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries46_StateTypeId",
                table: "LogEntries46",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries47_CategoryId",
                table: "LogEntries47",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries47_ExceptionId",
                table: "LogEntries47",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries47_MessageId",
                table: "LogEntries47",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries47_MetadataId",
                table: "LogEntries47",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries47_RayId",
                table: "LogEntries47",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries47_StateId",
                table: "LogEntries47",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries47_StateTypeId",
                table: "LogEntries47",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries48_CategoryId",
                table: "LogEntries48",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries48_ExceptionId",
                table: "LogEntries48",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries48_MessageId",
                table: "LogEntries48",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries48_MetadataId",
                table: "LogEntries48",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries48_RayId",
                table: "LogEntries48",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries48_StateId",
                table: "LogEntries48",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries48_StateTypeId",
                table: "LogEntries48",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries49_CategoryId",
                table: "LogEntries49",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries49_ExceptionId",
                table: "LogEntries49",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries49_MessageId",
                table: "LogEntries49",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries49_MetadataId",
                table: "LogEntries49",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries49_RayId",
                table: "LogEntries49",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries49_StateId",
                table: "LogEntries49",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries49_StateTypeId",
                table: "LogEntries49",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries5_CategoryId",
                table: "LogEntries5",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries5_ExceptionId",
                table: "LogEntries5",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries5_MessageId",
                table: "LogEntries5",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries5_MetadataId",
                table: "LogEntries5",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries5_RayId",
                table: "LogEntries5",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries5_StateId",
                table: "LogEntries5",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries5_StateTypeId",
                table: "LogEntries5",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries6_CategoryId",
                table: "LogEntries6",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries6_ExceptionId",
                table: "LogEntries6",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries6_MessageId",
                table: "LogEntries6",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries6_MetadataId",
                table: "LogEntries6",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries6_RayId",
                table: "LogEntries6",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries6_StateId",
                table: "LogEntries6",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries6_StateTypeId",
                table: "LogEntries6",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries7_CategoryId",
                table: "LogEntries7",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries7_ExceptionId",
                table: "LogEntries7",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries7_MessageId",
                table: "LogEntries7",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries7_MetadataId",
                table: "LogEntries7",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries7_RayId",
                table: "LogEntries7",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries7_StateId",
                table: "LogEntries7",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries7_StateTypeId",
                table: "LogEntries7",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries8_CategoryId",
                table: "LogEntries8",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries8_ExceptionId",
                table: "LogEntries8",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries8_MessageId",
                table: "LogEntries8",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries8_MetadataId",
                table: "LogEntries8",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries8_RayId",
                table: "LogEntries8",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries8_StateId",
                table: "LogEntries8",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries8_StateTypeId",
                table: "LogEntries8",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries9_CategoryId",
                table: "LogEntries9",
                column: "CategoryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries9_ExceptionId",
                table: "LogEntries9",
                column: "ExceptionId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries9_MessageId",
                table: "LogEntries9",
                column: "MessageId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries9_MetadataId",
                table: "LogEntries9",
                column: "MetadataId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries9_RayId",
                table: "LogEntries9",
                column: "RayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries9_StateId",
                table: "LogEntries9",
                column: "StateId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntries9_StateTypeId",
                table: "LogEntries9",
                column: "StateTypeId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty0_KeyId",
                table: "LogEntryProperty0",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty0_LogEntryId",
                table: "LogEntryProperty0",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty0_LogRayId",
                table: "LogEntryProperty0",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty0_ValueId",
                table: "LogEntryProperty0",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty1_KeyId",
                table: "LogEntryProperty1",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty1_LogEntryId",
                table: "LogEntryProperty1",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty1_LogRayId",
                table: "LogEntryProperty1",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty1_ValueId",
                table: "LogEntryProperty1",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty10_KeyId",
                table: "LogEntryProperty10",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty10_LogEntryId",
                table: "LogEntryProperty10",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty10_LogRayId",
                table: "LogEntryProperty10",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty10_ValueId",
                table: "LogEntryProperty10",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty11_KeyId",
                table: "LogEntryProperty11",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty11_LogEntryId",
                table: "LogEntryProperty11",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty11_LogRayId",
                table: "LogEntryProperty11",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty11_ValueId",
                table: "LogEntryProperty11",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty12_KeyId",
                table: "LogEntryProperty12",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty12_LogEntryId",
                table: "LogEntryProperty12",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty12_LogRayId",
                table: "LogEntryProperty12",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty12_ValueId",
                table: "LogEntryProperty12",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty13_KeyId",
                table: "LogEntryProperty13",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty13_LogEntryId",
                table: "LogEntryProperty13",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty13_LogRayId",
                table: "LogEntryProperty13",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty13_ValueId",
                table: "LogEntryProperty13",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty14_KeyId",
                table: "LogEntryProperty14",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty14_LogEntryId",
                table: "LogEntryProperty14",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty14_LogRayId",
                table: "LogEntryProperty14",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty14_ValueId",
                table: "LogEntryProperty14",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty15_KeyId",
                table: "LogEntryProperty15",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty15_LogEntryId",
                table: "LogEntryProperty15",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty15_LogRayId",
                table: "LogEntryProperty15",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty15_ValueId",
                table: "LogEntryProperty15",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty16_KeyId",
                table: "LogEntryProperty16",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty16_LogEntryId",
                table: "LogEntryProperty16",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty16_LogRayId",
                table: "LogEntryProperty16",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty16_ValueId",
                table: "LogEntryProperty16",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty17_KeyId",
                table: "LogEntryProperty17",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty17_LogEntryId",
                table: "LogEntryProperty17",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty17_LogRayId",
                table: "LogEntryProperty17",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty17_ValueId",
                table: "LogEntryProperty17",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty18_KeyId",
                table: "LogEntryProperty18",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty18_LogEntryId",
                table: "LogEntryProperty18",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty18_LogRayId",
                table: "LogEntryProperty18",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty18_ValueId",
                table: "LogEntryProperty18",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty19_KeyId",
                table: "LogEntryProperty19",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty19_LogEntryId",
                table: "LogEntryProperty19",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty19_LogRayId",
                table: "LogEntryProperty19",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty19_ValueId",
                table: "LogEntryProperty19",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty2_KeyId",
                table: "LogEntryProperty2",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty2_LogEntryId",
                table: "LogEntryProperty2",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty2_LogRayId",
                table: "LogEntryProperty2",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty2_ValueId",
                table: "LogEntryProperty2",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty20_KeyId",
                table: "LogEntryProperty20",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty20_LogEntryId",
                table: "LogEntryProperty20",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty20_LogRayId",
                table: "LogEntryProperty20",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty20_ValueId",
                table: "LogEntryProperty20",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty21_KeyId",
                table: "LogEntryProperty21",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty21_LogEntryId",
                table: "LogEntryProperty21",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty21_LogRayId",
                table: "LogEntryProperty21",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty21_ValueId",
                table: "LogEntryProperty21",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty22_KeyId",
                table: "LogEntryProperty22",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty22_LogEntryId",
                table: "LogEntryProperty22",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty22_LogRayId",
                table: "LogEntryProperty22",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty22_ValueId",
                table: "LogEntryProperty22",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty23_KeyId",
                table: "LogEntryProperty23",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty23_LogEntryId",
                table: "LogEntryProperty23",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty23_LogRayId",
                table: "LogEntryProperty23",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty23_ValueId",
                table: "LogEntryProperty23",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty24_KeyId",
                table: "LogEntryProperty24",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty24_LogEntryId",
                table: "LogEntryProperty24",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty24_LogRayId",
                table: "LogEntryProperty24",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty24_ValueId",
                table: "LogEntryProperty24",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty25_KeyId",
                table: "LogEntryProperty25",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty25_LogEntryId",
                table: "LogEntryProperty25",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty25_LogRayId",
                table: "LogEntryProperty25",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty25_ValueId",
                table: "LogEntryProperty25",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty26_KeyId",
                table: "LogEntryProperty26",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty26_LogEntryId",
                table: "LogEntryProperty26",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty26_LogRayId",
                table: "LogEntryProperty26",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty26_ValueId",
                table: "LogEntryProperty26",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty27_KeyId",
                table: "LogEntryProperty27",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty27_LogEntryId",
                table: "LogEntryProperty27",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty27_LogRayId",
                table: "LogEntryProperty27",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty27_ValueId",
                table: "LogEntryProperty27",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty28_KeyId",
                table: "LogEntryProperty28",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty28_LogEntryId",
                table: "LogEntryProperty28",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty28_LogRayId",
                table: "LogEntryProperty28",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty28_ValueId",
                table: "LogEntryProperty28",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty29_KeyId",
                table: "LogEntryProperty29",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty29_LogEntryId",
                table: "LogEntryProperty29",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty29_LogRayId",
                table: "LogEntryProperty29",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty29_ValueId",
                table: "LogEntryProperty29",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty3_KeyId",
                table: "LogEntryProperty3",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty3_LogEntryId",
                table: "LogEntryProperty3",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty3_LogRayId",
                table: "LogEntryProperty3",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty3_ValueId",
                table: "LogEntryProperty3",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty30_KeyId",
                table: "LogEntryProperty30",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty30_LogEntryId",
                table: "LogEntryProperty30",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty30_LogRayId",
                table: "LogEntryProperty30",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty30_ValueId",
                table: "LogEntryProperty30",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty31_KeyId",
                table: "LogEntryProperty31",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty31_LogEntryId",
                table: "LogEntryProperty31",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty31_LogRayId",
                table: "LogEntryProperty31",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty31_ValueId",
                table: "LogEntryProperty31",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty32_KeyId",
                table: "LogEntryProperty32",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty32_LogEntryId",
                table: "LogEntryProperty32",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty32_LogRayId",
                table: "LogEntryProperty32",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty32_ValueId",
                table: "LogEntryProperty32",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty33_KeyId",
                table: "LogEntryProperty33",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty33_LogEntryId",
                table: "LogEntryProperty33",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty33_LogRayId",
                table: "LogEntryProperty33",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty33_ValueId",
                table: "LogEntryProperty33",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty34_KeyId",
                table: "LogEntryProperty34",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty34_LogEntryId",
                table: "LogEntryProperty34",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty34_LogRayId",
                table: "LogEntryProperty34",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty34_ValueId",
                table: "LogEntryProperty34",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty35_KeyId",
                table: "LogEntryProperty35",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty35_LogEntryId",
                table: "LogEntryProperty35",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty35_LogRayId",
                table: "LogEntryProperty35",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty35_ValueId",
                table: "LogEntryProperty35",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty36_KeyId",
                table: "LogEntryProperty36",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty36_LogEntryId",
                table: "LogEntryProperty36",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty36_LogRayId",
                table: "LogEntryProperty36",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty36_ValueId",
                table: "LogEntryProperty36",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty37_KeyId",
                table: "LogEntryProperty37",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty37_LogEntryId",
                table: "LogEntryProperty37",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty37_LogRayId",
                table: "LogEntryProperty37",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty37_ValueId",
                table: "LogEntryProperty37",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty38_KeyId",
                table: "LogEntryProperty38",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty38_LogEntryId",
                table: "LogEntryProperty38",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty38_LogRayId",
                table: "LogEntryProperty38",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty38_ValueId",
                table: "LogEntryProperty38",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty39_KeyId",
                table: "LogEntryProperty39",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty39_LogEntryId",
                table: "LogEntryProperty39",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty39_LogRayId",
                table: "LogEntryProperty39",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty39_ValueId",
                table: "LogEntryProperty39",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty4_KeyId",
                table: "LogEntryProperty4",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty4_LogEntryId",
                table: "LogEntryProperty4",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty4_LogRayId",
                table: "LogEntryProperty4",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty4_ValueId",
                table: "LogEntryProperty4",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty40_KeyId",
                table: "LogEntryProperty40",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty40_LogEntryId",
                table: "LogEntryProperty40",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty40_LogRayId",
                table: "LogEntryProperty40",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty40_ValueId",
                table: "LogEntryProperty40",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty41_KeyId",
                table: "LogEntryProperty41",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty41_LogEntryId",
                table: "LogEntryProperty41",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty41_LogRayId",
                table: "LogEntryProperty41",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty41_ValueId",
                table: "LogEntryProperty41",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty42_KeyId",
                table: "LogEntryProperty42",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty42_LogEntryId",
                table: "LogEntryProperty42",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty42_LogRayId",
                table: "LogEntryProperty42",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty42_ValueId",
                table: "LogEntryProperty42",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty43_KeyId",
                table: "LogEntryProperty43",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty43_LogEntryId",
                table: "LogEntryProperty43",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty43_LogRayId",
                table: "LogEntryProperty43",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty43_ValueId",
                table: "LogEntryProperty43",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty44_KeyId",
                table: "LogEntryProperty44",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty44_LogEntryId",
                table: "LogEntryProperty44",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty44_LogRayId",
                table: "LogEntryProperty44",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty44_ValueId",
                table: "LogEntryProperty44",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty45_KeyId",
                table: "LogEntryProperty45",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty45_LogEntryId",
                table: "LogEntryProperty45",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty45_LogRayId",
                table: "LogEntryProperty45",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty45_ValueId",
                table: "LogEntryProperty45",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty46_KeyId",
                table: "LogEntryProperty46",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty46_LogEntryId",
                table: "LogEntryProperty46",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty46_LogRayId",
                table: "LogEntryProperty46",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty46_ValueId",
                table: "LogEntryProperty46",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty47_KeyId",
                table: "LogEntryProperty47",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty47_LogEntryId",
                table: "LogEntryProperty47",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty47_LogRayId",
                table: "LogEntryProperty47",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty47_ValueId",
                table: "LogEntryProperty47",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty48_KeyId",
                table: "LogEntryProperty48",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty48_LogEntryId",
                table: "LogEntryProperty48",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty48_LogRayId",
                table: "LogEntryProperty48",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty48_ValueId",
                table: "LogEntryProperty48",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty49_KeyId",
                table: "LogEntryProperty49",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty49_LogEntryId",
                table: "LogEntryProperty49",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty49_LogRayId",
                table: "LogEntryProperty49",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty49_ValueId",
                table: "LogEntryProperty49",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty5_KeyId",
                table: "LogEntryProperty5",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty5_LogEntryId",
                table: "LogEntryProperty5",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty5_LogRayId",
                table: "LogEntryProperty5",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty5_ValueId",
                table: "LogEntryProperty5",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty6_KeyId",
                table: "LogEntryProperty6",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty6_LogEntryId",
                table: "LogEntryProperty6",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty6_LogRayId",
                table: "LogEntryProperty6",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty6_ValueId",
                table: "LogEntryProperty6",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty7_KeyId",
                table: "LogEntryProperty7",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty7_LogEntryId",
                table: "LogEntryProperty7",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty7_LogRayId",
                table: "LogEntryProperty7",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty7_ValueId",
                table: "LogEntryProperty7",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty8_KeyId",
                table: "LogEntryProperty8",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty8_LogEntryId",
                table: "LogEntryProperty8",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty8_LogRayId",
                table: "LogEntryProperty8",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty8_ValueId",
                table: "LogEntryProperty8",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty9_KeyId",
                table: "LogEntryProperty9",
                column: "KeyId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty9_LogEntryId",
                table: "LogEntryProperty9",
                column: "LogEntryId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty9_LogRayId",
                table: "LogEntryProperty9",
                column: "LogRayId");

            migrationBuilder.CreateIndex(
                name: "IX_LogEntryProperty9_ValueId",
                table: "LogEntryProperty9",
                column: "ValueId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_App_UserEmailId",
                table: "Rays0",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_App_UserIdId",
                table: "Rays0",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_App_UserNameId",
                table: "Rays0",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_Entry_ProtocolId",
                table: "Rays0",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_Entry_ResourceId",
                table: "Rays0",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_Exit_ResultId",
                table: "Rays0",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_RouteLookup1Id",
                table: "Rays0",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_RouteLookup2Id",
                table: "Rays0",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_RouteLookup3Id",
                table: "Rays0",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays0_TagId",
                table: "Rays0",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_App_UserEmailId",
                table: "Rays1",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_App_UserIdId",
                table: "Rays1",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_App_UserNameId",
                table: "Rays1",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_Entry_ProtocolId",
                table: "Rays1",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_Entry_ResourceId",
                table: "Rays1",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_Exit_ResultId",
                table: "Rays1",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_RouteLookup1Id",
                table: "Rays1",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_RouteLookup2Id",
                table: "Rays1",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_RouteLookup3Id",
                table: "Rays1",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays1_TagId",
                table: "Rays1",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_App_UserEmailId",
                table: "Rays10",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_App_UserIdId",
                table: "Rays10",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_App_UserNameId",
                table: "Rays10",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_Entry_ProtocolId",
                table: "Rays10",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_Entry_ResourceId",
                table: "Rays10",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_Exit_ResultId",
                table: "Rays10",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_RouteLookup1Id",
                table: "Rays10",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_RouteLookup2Id",
                table: "Rays10",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_RouteLookup3Id",
                table: "Rays10",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays10_TagId",
                table: "Rays10",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_App_UserEmailId",
                table: "Rays11",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_App_UserIdId",
                table: "Rays11",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_App_UserNameId",
                table: "Rays11",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_Entry_ProtocolId",
                table: "Rays11",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_Entry_ResourceId",
                table: "Rays11",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_Exit_ResultId",
                table: "Rays11",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_RouteLookup1Id",
                table: "Rays11",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_RouteLookup2Id",
                table: "Rays11",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_RouteLookup3Id",
                table: "Rays11",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays11_TagId",
                table: "Rays11",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_App_UserEmailId",
                table: "Rays12",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_App_UserIdId",
                table: "Rays12",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_App_UserNameId",
                table: "Rays12",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_Entry_ProtocolId",
                table: "Rays12",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_Entry_ResourceId",
                table: "Rays12",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_Exit_ResultId",
                table: "Rays12",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_RouteLookup1Id",
                table: "Rays12",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_RouteLookup2Id",
                table: "Rays12",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_RouteLookup3Id",
                table: "Rays12",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays12_TagId",
                table: "Rays12",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_App_UserEmailId",
                table: "Rays13",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_App_UserIdId",
                table: "Rays13",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_App_UserNameId",
                table: "Rays13",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_Entry_ProtocolId",
                table: "Rays13",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_Entry_ResourceId",
                table: "Rays13",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_Exit_ResultId",
                table: "Rays13",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_RouteLookup1Id",
                table: "Rays13",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_RouteLookup2Id",
                table: "Rays13",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_RouteLookup3Id",
                table: "Rays13",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays13_TagId",
                table: "Rays13",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_App_UserEmailId",
                table: "Rays14",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_App_UserIdId",
                table: "Rays14",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_App_UserNameId",
                table: "Rays14",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_Entry_ProtocolId",
                table: "Rays14",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_Entry_ResourceId",
                table: "Rays14",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_Exit_ResultId",
                table: "Rays14",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_RouteLookup1Id",
                table: "Rays14",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_RouteLookup2Id",
                table: "Rays14",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_RouteLookup3Id",
                table: "Rays14",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays14_TagId",
                table: "Rays14",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_App_UserEmailId",
                table: "Rays15",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_App_UserIdId",
                table: "Rays15",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_App_UserNameId",
                table: "Rays15",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_Entry_ProtocolId",
                table: "Rays15",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_Entry_ResourceId",
                table: "Rays15",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_Exit_ResultId",
                table: "Rays15",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_RouteLookup1Id",
                table: "Rays15",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_RouteLookup2Id",
                table: "Rays15",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_RouteLookup3Id",
                table: "Rays15",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays15_TagId",
                table: "Rays15",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_App_UserEmailId",
                table: "Rays16",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_App_UserIdId",
                table: "Rays16",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_App_UserNameId",
                table: "Rays16",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_Entry_ProtocolId",
                table: "Rays16",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_Entry_ResourceId",
                table: "Rays16",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_Exit_ResultId",
                table: "Rays16",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_RouteLookup1Id",
                table: "Rays16",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_RouteLookup2Id",
                table: "Rays16",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_RouteLookup3Id",
                table: "Rays16",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays16_TagId",
                table: "Rays16",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_App_UserEmailId",
                table: "Rays17",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_App_UserIdId",
                table: "Rays17",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_App_UserNameId",
                table: "Rays17",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_Entry_ProtocolId",
                table: "Rays17",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_Entry_ResourceId",
                table: "Rays17",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_Exit_ResultId",
                table: "Rays17",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_RouteLookup1Id",
                table: "Rays17",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_RouteLookup2Id",
                table: "Rays17",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_RouteLookup3Id",
                table: "Rays17",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays17_TagId",
                table: "Rays17",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_App_UserEmailId",
                table: "Rays18",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_App_UserIdId",
                table: "Rays18",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_App_UserNameId",
                table: "Rays18",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_Entry_ProtocolId",
                table: "Rays18",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_Entry_ResourceId",
                table: "Rays18",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_Exit_ResultId",
                table: "Rays18",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_RouteLookup1Id",
                table: "Rays18",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_RouteLookup2Id",
                table: "Rays18",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_RouteLookup3Id",
                table: "Rays18",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays18_TagId",
                table: "Rays18",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_App_UserEmailId",
                table: "Rays19",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_App_UserIdId",
                table: "Rays19",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_App_UserNameId",
                table: "Rays19",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_Entry_ProtocolId",
                table: "Rays19",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_Entry_ResourceId",
                table: "Rays19",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_Exit_ResultId",
                table: "Rays19",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_RouteLookup1Id",
                table: "Rays19",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_RouteLookup2Id",
                table: "Rays19",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_RouteLookup3Id",
                table: "Rays19",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays19_TagId",
                table: "Rays19",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_App_UserEmailId",
                table: "Rays2",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_App_UserIdId",
                table: "Rays2",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_App_UserNameId",
                table: "Rays2",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_Entry_ProtocolId",
                table: "Rays2",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_Entry_ResourceId",
                table: "Rays2",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_Exit_ResultId",
                table: "Rays2",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_RouteLookup1Id",
                table: "Rays2",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_RouteLookup2Id",
                table: "Rays2",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_RouteLookup3Id",
                table: "Rays2",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays2_TagId",
                table: "Rays2",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_App_UserEmailId",
                table: "Rays20",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_App_UserIdId",
                table: "Rays20",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_App_UserNameId",
                table: "Rays20",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_Entry_ProtocolId",
                table: "Rays20",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_Entry_ResourceId",
                table: "Rays20",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_Exit_ResultId",
                table: "Rays20",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_RouteLookup1Id",
                table: "Rays20",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_RouteLookup2Id",
                table: "Rays20",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_RouteLookup3Id",
                table: "Rays20",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays20_TagId",
                table: "Rays20",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_App_UserEmailId",
                table: "Rays21",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_App_UserIdId",
                table: "Rays21",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_App_UserNameId",
                table: "Rays21",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_Entry_ProtocolId",
                table: "Rays21",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_Entry_ResourceId",
                table: "Rays21",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_Exit_ResultId",
                table: "Rays21",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_RouteLookup1Id",
                table: "Rays21",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_RouteLookup2Id",
                table: "Rays21",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_RouteLookup3Id",
                table: "Rays21",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays21_TagId",
                table: "Rays21",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_App_UserEmailId",
                table: "Rays22",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_App_UserIdId",
                table: "Rays22",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_App_UserNameId",
                table: "Rays22",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_Entry_ProtocolId",
                table: "Rays22",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_Entry_ResourceId",
                table: "Rays22",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_Exit_ResultId",
                table: "Rays22",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_RouteLookup1Id",
                table: "Rays22",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_RouteLookup2Id",
                table: "Rays22",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_RouteLookup3Id",
                table: "Rays22",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays22_TagId",
                table: "Rays22",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_App_UserEmailId",
                table: "Rays23",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_App_UserIdId",
                table: "Rays23",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_App_UserNameId",
                table: "Rays23",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_Entry_ProtocolId",
                table: "Rays23",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_Entry_ResourceId",
                table: "Rays23",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_Exit_ResultId",
                table: "Rays23",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_RouteLookup1Id",
                table: "Rays23",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_RouteLookup2Id",
                table: "Rays23",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_RouteLookup3Id",
                table: "Rays23",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays23_TagId",
                table: "Rays23",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_App_UserEmailId",
                table: "Rays24",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_App_UserIdId",
                table: "Rays24",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_App_UserNameId",
                table: "Rays24",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_Entry_ProtocolId",
                table: "Rays24",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_Entry_ResourceId",
                table: "Rays24",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_Exit_ResultId",
                table: "Rays24",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_RouteLookup1Id",
                table: "Rays24",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_RouteLookup2Id",
                table: "Rays24",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_RouteLookup3Id",
                table: "Rays24",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays24_TagId",
                table: "Rays24",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_App_UserEmailId",
                table: "Rays25",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_App_UserIdId",
                table: "Rays25",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_App_UserNameId",
                table: "Rays25",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_Entry_ProtocolId",
                table: "Rays25",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_Entry_ResourceId",
                table: "Rays25",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_Exit_ResultId",
                table: "Rays25",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_RouteLookup1Id",
                table: "Rays25",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_RouteLookup2Id",
                table: "Rays25",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_RouteLookup3Id",
                table: "Rays25",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays25_TagId",
                table: "Rays25",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_App_UserEmailId",
                table: "Rays26",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_App_UserIdId",
                table: "Rays26",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_App_UserNameId",
                table: "Rays26",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_Entry_ProtocolId",
                table: "Rays26",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_Entry_ResourceId",
                table: "Rays26",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_Exit_ResultId",
                table: "Rays26",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_RouteLookup1Id",
                table: "Rays26",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_RouteLookup2Id",
                table: "Rays26",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_RouteLookup3Id",
                table: "Rays26",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays26_TagId",
                table: "Rays26",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_App_UserEmailId",
                table: "Rays27",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_App_UserIdId",
                table: "Rays27",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_App_UserNameId",
                table: "Rays27",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_Entry_ProtocolId",
                table: "Rays27",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_Entry_ResourceId",
                table: "Rays27",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_Exit_ResultId",
                table: "Rays27",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_RouteLookup1Id",
                table: "Rays27",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_RouteLookup2Id",
                table: "Rays27",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_RouteLookup3Id",
                table: "Rays27",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays27_TagId",
                table: "Rays27",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_App_UserEmailId",
                table: "Rays28",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_App_UserIdId",
                table: "Rays28",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_App_UserNameId",
                table: "Rays28",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_Entry_ProtocolId",
                table: "Rays28",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_Entry_ResourceId",
                table: "Rays28",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_Exit_ResultId",
                table: "Rays28",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_RouteLookup1Id",
                table: "Rays28",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_RouteLookup2Id",
                table: "Rays28",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_RouteLookup3Id",
                table: "Rays28",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays28_TagId",
                table: "Rays28",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_App_UserEmailId",
                table: "Rays29",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_App_UserIdId",
                table: "Rays29",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_App_UserNameId",
                table: "Rays29",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_Entry_ProtocolId",
                table: "Rays29",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_Entry_ResourceId",
                table: "Rays29",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_Exit_ResultId",
                table: "Rays29",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_RouteLookup1Id",
                table: "Rays29",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_RouteLookup2Id",
                table: "Rays29",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_RouteLookup3Id",
                table: "Rays29",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays29_TagId",
                table: "Rays29",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_App_UserEmailId",
                table: "Rays3",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_App_UserIdId",
                table: "Rays3",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_App_UserNameId",
                table: "Rays3",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_Entry_ProtocolId",
                table: "Rays3",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_Entry_ResourceId",
                table: "Rays3",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_Exit_ResultId",
                table: "Rays3",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_RouteLookup1Id",
                table: "Rays3",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_RouteLookup2Id",
                table: "Rays3",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_RouteLookup3Id",
                table: "Rays3",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays3_TagId",
                table: "Rays3",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_App_UserEmailId",
                table: "Rays30",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_App_UserIdId",
                table: "Rays30",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_App_UserNameId",
                table: "Rays30",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_Entry_ProtocolId",
                table: "Rays30",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_Entry_ResourceId",
                table: "Rays30",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_Exit_ResultId",
                table: "Rays30",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_RouteLookup1Id",
                table: "Rays30",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_RouteLookup2Id",
                table: "Rays30",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_RouteLookup3Id",
                table: "Rays30",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays30_TagId",
                table: "Rays30",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_App_UserEmailId",
                table: "Rays31",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_App_UserIdId",
                table: "Rays31",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_App_UserNameId",
                table: "Rays31",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_Entry_ProtocolId",
                table: "Rays31",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_Entry_ResourceId",
                table: "Rays31",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_Exit_ResultId",
                table: "Rays31",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_RouteLookup1Id",
                table: "Rays31",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_RouteLookup2Id",
                table: "Rays31",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_RouteLookup3Id",
                table: "Rays31",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays31_TagId",
                table: "Rays31",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_App_UserEmailId",
                table: "Rays32",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_App_UserIdId",
                table: "Rays32",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_App_UserNameId",
                table: "Rays32",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_Entry_ProtocolId",
                table: "Rays32",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_Entry_ResourceId",
                table: "Rays32",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_Exit_ResultId",
                table: "Rays32",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_RouteLookup1Id",
                table: "Rays32",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_RouteLookup2Id",
                table: "Rays32",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_RouteLookup3Id",
                table: "Rays32",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays32_TagId",
                table: "Rays32",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_App_UserEmailId",
                table: "Rays33",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_App_UserIdId",
                table: "Rays33",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_App_UserNameId",
                table: "Rays33",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_Entry_ProtocolId",
                table: "Rays33",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_Entry_ResourceId",
                table: "Rays33",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_Exit_ResultId",
                table: "Rays33",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_RouteLookup1Id",
                table: "Rays33",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_RouteLookup2Id",
                table: "Rays33",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_RouteLookup3Id",
                table: "Rays33",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays33_TagId",
                table: "Rays33",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_App_UserEmailId",
                table: "Rays34",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_App_UserIdId",
                table: "Rays34",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_App_UserNameId",
                table: "Rays34",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_Entry_ProtocolId",
                table: "Rays34",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_Entry_ResourceId",
                table: "Rays34",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_Exit_ResultId",
                table: "Rays34",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_RouteLookup1Id",
                table: "Rays34",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_RouteLookup2Id",
                table: "Rays34",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_RouteLookup3Id",
                table: "Rays34",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays34_TagId",
                table: "Rays34",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_App_UserEmailId",
                table: "Rays35",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_App_UserIdId",
                table: "Rays35",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_App_UserNameId",
                table: "Rays35",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_Entry_ProtocolId",
                table: "Rays35",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_Entry_ResourceId",
                table: "Rays35",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_Exit_ResultId",
                table: "Rays35",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_RouteLookup1Id",
                table: "Rays35",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_RouteLookup2Id",
                table: "Rays35",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_RouteLookup3Id",
                table: "Rays35",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays35_TagId",
                table: "Rays35",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_App_UserEmailId",
                table: "Rays36",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_App_UserIdId",
                table: "Rays36",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_App_UserNameId",
                table: "Rays36",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_Entry_ProtocolId",
                table: "Rays36",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_Entry_ResourceId",
                table: "Rays36",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_Exit_ResultId",
                table: "Rays36",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_RouteLookup1Id",
                table: "Rays36",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_RouteLookup2Id",
                table: "Rays36",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_RouteLookup3Id",
                table: "Rays36",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays36_TagId",
                table: "Rays36",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_App_UserEmailId",
                table: "Rays37",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_App_UserIdId",
                table: "Rays37",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_App_UserNameId",
                table: "Rays37",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_Entry_ProtocolId",
                table: "Rays37",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_Entry_ResourceId",
                table: "Rays37",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_Exit_ResultId",
                table: "Rays37",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_RouteLookup1Id",
                table: "Rays37",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_RouteLookup2Id",
                table: "Rays37",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_RouteLookup3Id",
                table: "Rays37",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays37_TagId",
                table: "Rays37",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_App_UserEmailId",
                table: "Rays38",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_App_UserIdId",
                table: "Rays38",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_App_UserNameId",
                table: "Rays38",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_Entry_ProtocolId",
                table: "Rays38",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_Entry_ResourceId",
                table: "Rays38",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_Exit_ResultId",
                table: "Rays38",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_RouteLookup1Id",
                table: "Rays38",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_RouteLookup2Id",
                table: "Rays38",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_RouteLookup3Id",
                table: "Rays38",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays38_TagId",
                table: "Rays38",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_App_UserEmailId",
                table: "Rays39",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_App_UserIdId",
                table: "Rays39",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_App_UserNameId",
                table: "Rays39",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_Entry_ProtocolId",
                table: "Rays39",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_Entry_ResourceId",
                table: "Rays39",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_Exit_ResultId",
                table: "Rays39",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_RouteLookup1Id",
                table: "Rays39",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_RouteLookup2Id",
                table: "Rays39",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_RouteLookup3Id",
                table: "Rays39",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays39_TagId",
                table: "Rays39",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_App_UserEmailId",
                table: "Rays4",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_App_UserIdId",
                table: "Rays4",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_App_UserNameId",
                table: "Rays4",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_Entry_ProtocolId",
                table: "Rays4",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_Entry_ResourceId",
                table: "Rays4",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_Exit_ResultId",
                table: "Rays4",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_RouteLookup1Id",
                table: "Rays4",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_RouteLookup2Id",
                table: "Rays4",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_RouteLookup3Id",
                table: "Rays4",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays4_TagId",
                table: "Rays4",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_App_UserEmailId",
                table: "Rays40",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_App_UserIdId",
                table: "Rays40",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_App_UserNameId",
                table: "Rays40",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_Entry_ProtocolId",
                table: "Rays40",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_Entry_ResourceId",
                table: "Rays40",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_Exit_ResultId",
                table: "Rays40",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_RouteLookup1Id",
                table: "Rays40",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_RouteLookup2Id",
                table: "Rays40",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_RouteLookup3Id",
                table: "Rays40",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays40_TagId",
                table: "Rays40",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_App_UserEmailId",
                table: "Rays41",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_App_UserIdId",
                table: "Rays41",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_App_UserNameId",
                table: "Rays41",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_Entry_ProtocolId",
                table: "Rays41",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_Entry_ResourceId",
                table: "Rays41",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_Exit_ResultId",
                table: "Rays41",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_RouteLookup1Id",
                table: "Rays41",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_RouteLookup2Id",
                table: "Rays41",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_RouteLookup3Id",
                table: "Rays41",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays41_TagId",
                table: "Rays41",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_App_UserEmailId",
                table: "Rays42",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_App_UserIdId",
                table: "Rays42",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_App_UserNameId",
                table: "Rays42",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_Entry_ProtocolId",
                table: "Rays42",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_Entry_ResourceId",
                table: "Rays42",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_Exit_ResultId",
                table: "Rays42",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_RouteLookup1Id",
                table: "Rays42",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_RouteLookup2Id",
                table: "Rays42",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_RouteLookup3Id",
                table: "Rays42",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays42_TagId",
                table: "Rays42",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_App_UserEmailId",
                table: "Rays43",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_App_UserIdId",
                table: "Rays43",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_App_UserNameId",
                table: "Rays43",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_Entry_ProtocolId",
                table: "Rays43",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_Entry_ResourceId",
                table: "Rays43",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_Exit_ResultId",
                table: "Rays43",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_RouteLookup1Id",
                table: "Rays43",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_RouteLookup2Id",
                table: "Rays43",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_RouteLookup3Id",
                table: "Rays43",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays43_TagId",
                table: "Rays43",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_App_UserEmailId",
                table: "Rays44",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_App_UserIdId",
                table: "Rays44",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_App_UserNameId",
                table: "Rays44",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_Entry_ProtocolId",
                table: "Rays44",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_Entry_ResourceId",
                table: "Rays44",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_Exit_ResultId",
                table: "Rays44",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_RouteLookup1Id",
                table: "Rays44",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_RouteLookup2Id",
                table: "Rays44",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_RouteLookup3Id",
                table: "Rays44",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays44_TagId",
                table: "Rays44",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_App_UserEmailId",
                table: "Rays45",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_App_UserIdId",
                table: "Rays45",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_App_UserNameId",
                table: "Rays45",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_Entry_ProtocolId",
                table: "Rays45",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_Entry_ResourceId",
                table: "Rays45",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_Exit_ResultId",
                table: "Rays45",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_RouteLookup1Id",
                table: "Rays45",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_RouteLookup2Id",
                table: "Rays45",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_RouteLookup3Id",
                table: "Rays45",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays45_TagId",
                table: "Rays45",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_App_UserEmailId",
                table: "Rays46",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_App_UserIdId",
                table: "Rays46",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_App_UserNameId",
                table: "Rays46",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_Entry_ProtocolId",
                table: "Rays46",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_Entry_ResourceId",
                table: "Rays46",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_Exit_ResultId",
                table: "Rays46",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_RouteLookup1Id",
                table: "Rays46",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_RouteLookup2Id",
                table: "Rays46",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_RouteLookup3Id",
                table: "Rays46",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays46_TagId",
                table: "Rays46",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_App_UserEmailId",
                table: "Rays47",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_App_UserIdId",
                table: "Rays47",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_App_UserNameId",
                table: "Rays47",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_Entry_ProtocolId",
                table: "Rays47",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_Entry_ResourceId",
                table: "Rays47",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_Exit_ResultId",
                table: "Rays47",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_RouteLookup1Id",
                table: "Rays47",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_RouteLookup2Id",
                table: "Rays47",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_RouteLookup3Id",
                table: "Rays47",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays47_TagId",
                table: "Rays47",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_App_UserEmailId",
                table: "Rays48",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_App_UserIdId",
                table: "Rays48",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_App_UserNameId",
                table: "Rays48",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_Entry_ProtocolId",
                table: "Rays48",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_Entry_ResourceId",
                table: "Rays48",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_Exit_ResultId",
                table: "Rays48",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_RouteLookup1Id",
                table: "Rays48",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_RouteLookup2Id",
                table: "Rays48",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_RouteLookup3Id",
                table: "Rays48",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays48_TagId",
                table: "Rays48",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_App_UserEmailId",
                table: "Rays49",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_App_UserIdId",
                table: "Rays49",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_App_UserNameId",
                table: "Rays49",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_Entry_ProtocolId",
                table: "Rays49",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_Entry_ResourceId",
                table: "Rays49",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_Exit_ResultId",
                table: "Rays49",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_RouteLookup1Id",
                table: "Rays49",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_RouteLookup2Id",
                table: "Rays49",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_RouteLookup3Id",
                table: "Rays49",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays49_TagId",
                table: "Rays49",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_App_UserEmailId",
                table: "Rays5",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_App_UserIdId",
                table: "Rays5",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_App_UserNameId",
                table: "Rays5",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_Entry_ProtocolId",
                table: "Rays5",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_Entry_ResourceId",
                table: "Rays5",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_Exit_ResultId",
                table: "Rays5",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_RouteLookup1Id",
                table: "Rays5",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_RouteLookup2Id",
                table: "Rays5",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_RouteLookup3Id",
                table: "Rays5",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays5_TagId",
                table: "Rays5",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_App_UserEmailId",
                table: "Rays6",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_App_UserIdId",
                table: "Rays6",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_App_UserNameId",
                table: "Rays6",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_Entry_ProtocolId",
                table: "Rays6",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_Entry_ResourceId",
                table: "Rays6",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_Exit_ResultId",
                table: "Rays6",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_RouteLookup1Id",
                table: "Rays6",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_RouteLookup2Id",
                table: "Rays6",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_RouteLookup3Id",
                table: "Rays6",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays6_TagId",
                table: "Rays6",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_App_UserEmailId",
                table: "Rays7",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_App_UserIdId",
                table: "Rays7",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_App_UserNameId",
                table: "Rays7",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_Entry_ProtocolId",
                table: "Rays7",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_Entry_ResourceId",
                table: "Rays7",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_Exit_ResultId",
                table: "Rays7",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_RouteLookup1Id",
                table: "Rays7",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_RouteLookup2Id",
                table: "Rays7",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_RouteLookup3Id",
                table: "Rays7",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays7_TagId",
                table: "Rays7",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_App_UserEmailId",
                table: "Rays8",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_App_UserIdId",
                table: "Rays8",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_App_UserNameId",
                table: "Rays8",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_Entry_ProtocolId",
                table: "Rays8",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_Entry_ResourceId",
                table: "Rays8",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_Exit_ResultId",
                table: "Rays8",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_RouteLookup1Id",
                table: "Rays8",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_RouteLookup2Id",
                table: "Rays8",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_RouteLookup3Id",
                table: "Rays8",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays8_TagId",
                table: "Rays8",
                column: "TagId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_App_UserEmailId",
                table: "Rays9",
                column: "App_UserEmailId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_App_UserIdId",
                table: "Rays9",
                column: "App_UserIdId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_App_UserNameId",
                table: "Rays9",
                column: "App_UserNameId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_Entry_ProtocolId",
                table: "Rays9",
                column: "Entry_ProtocolId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_Entry_ResourceId",
                table: "Rays9",
                column: "Entry_ResourceId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_Exit_ResultId",
                table: "Rays9",
                column: "Exit_ResultId");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_RouteLookup1Id",
                table: "Rays9",
                column: "RouteLookup1Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_RouteLookup2Id",
                table: "Rays9",
                column: "RouteLookup2Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_RouteLookup3Id",
                table: "Rays9",
                column: "RouteLookup3Id");

            migrationBuilder.CreateIndex(
                name: "IX_Rays9_TagId",
                table: "Rays9",
                column: "TagId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down undoes v0 by dropping every table in the log database, so all stored job run
            // logs, log entries, request traces, metadata and shared text values are lost and
            // nothing is copied out first. EF Core runs it when the database is migrated back to
            // before v0, for example to target 0. The calls run top to bottom, so a table that
            // holds a foreign key must stay above any table it points to. With foreign keys
            // enabled, SQLite can refuse to drop a referenced table while rows elsewhere still
            // point at it.
            migrationBuilder.DropTable(
                name: "JobRunLogs");

            // The property tables form 50 shards numbered 0 to 49, listed in ordinal string order:
            // 2 follows 19 and 3 follows 29. Any shard added to or removed from the schema has to
            // be added or removed here as well, or the revert leaves tables behind or fails on a
            // missing one.
            migrationBuilder.DropTable(
                name: "LogEntryProperty0");

            migrationBuilder.DropTable(
                name: "LogEntryProperty1");

            migrationBuilder.DropTable(
                name: "LogEntryProperty10");

            migrationBuilder.DropTable(
                name: "LogEntryProperty11");

            migrationBuilder.DropTable(
                name: "LogEntryProperty12");

            migrationBuilder.DropTable(
                name: "LogEntryProperty13");

            migrationBuilder.DropTable(
                name: "LogEntryProperty14");

            migrationBuilder.DropTable(
                name: "LogEntryProperty15");

            migrationBuilder.DropTable(
                name: "LogEntryProperty16");

            migrationBuilder.DropTable(
                name: "LogEntryProperty17");

            migrationBuilder.DropTable(
                name: "LogEntryProperty18");

            migrationBuilder.DropTable(
                name: "LogEntryProperty19");

            migrationBuilder.DropTable(
                name: "LogEntryProperty2");

            migrationBuilder.DropTable(
                name: "LogEntryProperty20");

            migrationBuilder.DropTable(
                name: "LogEntryProperty21");

            migrationBuilder.DropTable(
                name: "LogEntryProperty22");

            migrationBuilder.DropTable(
                name: "LogEntryProperty23");

            migrationBuilder.DropTable(
                name: "LogEntryProperty24");

            migrationBuilder.DropTable(
                name: "LogEntryProperty25");

            migrationBuilder.DropTable(
                name: "LogEntryProperty26");

            migrationBuilder.DropTable(
                name: "LogEntryProperty27");

            migrationBuilder.DropTable(
                name: "LogEntryProperty28");

            migrationBuilder.DropTable(
                name: "LogEntryProperty29");

            migrationBuilder.DropTable(
                name: "LogEntryProperty3");

            migrationBuilder.DropTable(
                name: "LogEntryProperty30");

            migrationBuilder.DropTable(
                name: "LogEntryProperty31");

            migrationBuilder.DropTable(
                name: "LogEntryProperty32");

            migrationBuilder.DropTable(
                name: "LogEntryProperty33");

            migrationBuilder.DropTable(
                name: "LogEntryProperty34");

            migrationBuilder.DropTable(
                name: "LogEntryProperty35");

            migrationBuilder.DropTable(
                name: "LogEntryProperty36");

            migrationBuilder.DropTable(
                name: "LogEntryProperty37");

            migrationBuilder.DropTable(
                name: "LogEntryProperty38");

            migrationBuilder.DropTable(
                name: "LogEntryProperty39");

            migrationBuilder.DropTable(
                name: "LogEntryProperty4");

            migrationBuilder.DropTable(
                name: "LogEntryProperty40");

            migrationBuilder.DropTable(
                name: "LogEntryProperty41");

            migrationBuilder.DropTable(
                name: "LogEntryProperty42");

            migrationBuilder.DropTable(
                name: "LogEntryProperty43");

            migrationBuilder.DropTable(
                name: "LogEntryProperty44");

            migrationBuilder.DropTable(
                name: "LogEntryProperty45");

            migrationBuilder.DropTable(
                name: "LogEntryProperty46");

            migrationBuilder.DropTable(
                name: "LogEntryProperty47");

            migrationBuilder.DropTable(
                name: "LogEntryProperty48");

            migrationBuilder.DropTable(
                name: "LogEntryProperty49");

            migrationBuilder.DropTable(
                name: "LogEntryProperty5");

            migrationBuilder.DropTable(
                name: "LogEntryProperty6");

            migrationBuilder.DropTable(
                name: "LogEntryProperty7");

            migrationBuilder.DropTable(
                name: "LogEntryProperty8");

            migrationBuilder.DropTable(
                name: "LogEntryProperty9");

            // The log entry shards come only after every property shard is gone. They use the same
            // 0 to 49 numbering and the same ordinal string order as the property shards.
            migrationBuilder.DropTable(
                name: "LogEntries0");

            migrationBuilder.DropTable(
                name: "LogEntries1");

            migrationBuilder.DropTable(
                name: "LogEntries10");

            migrationBuilder.DropTable(
                name: "LogEntries11");

            migrationBuilder.DropTable(
                name: "LogEntries12");

            migrationBuilder.DropTable(
                name: "LogEntries13");

            migrationBuilder.DropTable(
                name: "LogEntries14");

            migrationBuilder.DropTable(
                name: "LogEntries15");

            migrationBuilder.DropTable(
                name: "LogEntries16");

            migrationBuilder.DropTable(
                name: "LogEntries17");

            migrationBuilder.DropTable(
                name: "LogEntries18");

            migrationBuilder.DropTable(
                name: "LogEntries19");

            migrationBuilder.DropTable(
                name: "LogEntries2");

            migrationBuilder.DropTable(
                name: "LogEntries20");

            migrationBuilder.DropTable(
                name: "LogEntries21");

            migrationBuilder.DropTable(
                name: "LogEntries22");

            migrationBuilder.DropTable(
                name: "LogEntries23");

            migrationBuilder.DropTable(
                name: "LogEntries24");

            migrationBuilder.DropTable(
                name: "LogEntries25");

            migrationBuilder.DropTable(
                name: "LogEntries26");

            migrationBuilder.DropTable(
                name: "LogEntries27");

            migrationBuilder.DropTable(
                name: "LogEntries28");

            migrationBuilder.DropTable(
                name: "LogEntries29");

            migrationBuilder.DropTable(
                name: "LogEntries3");

            migrationBuilder.DropTable(
                name: "LogEntries30");

            migrationBuilder.DropTable(
                name: "LogEntries31");

            migrationBuilder.DropTable(
                name: "LogEntries32");

            migrationBuilder.DropTable(
                name: "LogEntries33");

            migrationBuilder.DropTable(
                name: "LogEntries34");

            migrationBuilder.DropTable(
                name: "LogEntries35");

            migrationBuilder.DropTable(
                name: "LogEntries36");

            migrationBuilder.DropTable(
                name: "LogEntries37");

            migrationBuilder.DropTable(
                name: "LogEntries38");

            migrationBuilder.DropTable(
                name: "LogEntries39");

            migrationBuilder.DropTable(
                name: "LogEntries4");

            migrationBuilder.DropTable(
                name: "LogEntries40");

            migrationBuilder.DropTable(
                name: "LogEntries41");

            migrationBuilder.DropTable(
                name: "LogEntries42");

            migrationBuilder.DropTable(
                name: "LogEntries43");

            migrationBuilder.DropTable(
                name: "LogEntries44");

            migrationBuilder.DropTable(
                name: "LogEntries45");

            migrationBuilder.DropTable(
                name: "LogEntries46");

            migrationBuilder.DropTable(
                name: "LogEntries47");

            migrationBuilder.DropTable(
                name: "LogEntries48");

            migrationBuilder.DropTable(
                name: "LogEntries49");

            migrationBuilder.DropTable(
                name: "LogEntries5");

            migrationBuilder.DropTable(
                name: "LogEntries6");

            migrationBuilder.DropTable(
                name: "LogEntries7");

            migrationBuilder.DropTable(
                name: "LogEntries8");

            migrationBuilder.DropTable(
                name: "LogEntries9");

            // The key and value lookup tables are dropped only after all property and entry shards
            // above. This way no remaining property row can still point at a key or value and
            // block the drop.
            migrationBuilder.DropTable(
                name: "StringsPropertyKey");

            migrationBuilder.DropTable(
                name: "StringsPropertyValue");

            // The request trace shards also run from 0 to 49 in ordinal string order, so the
            // revert covers 50 shards of each of the three sharded families.
            migrationBuilder.DropTable(
                name: "Rays0");

            migrationBuilder.DropTable(
                name: "Rays1");

            migrationBuilder.DropTable(
                name: "Rays10");

            migrationBuilder.DropTable(
                name: "Rays11");

            migrationBuilder.DropTable(
                name: "Rays12");

            migrationBuilder.DropTable(
                name: "Rays13");

            migrationBuilder.DropTable(
                name: "Rays14");

            migrationBuilder.DropTable(
                name: "Rays15");

            migrationBuilder.DropTable(
                name: "Rays16");

            migrationBuilder.DropTable(
                name: "Rays17");

            migrationBuilder.DropTable(
                name: "Rays18");

            migrationBuilder.DropTable(
                name: "Rays19");

            migrationBuilder.DropTable(
                name: "Rays2");

            migrationBuilder.DropTable(
                name: "Rays20");

            migrationBuilder.DropTable(
                name: "Rays21");

            migrationBuilder.DropTable(
                name: "Rays22");

            migrationBuilder.DropTable(
                name: "Rays23");

            migrationBuilder.DropTable(
                name: "Rays24");

            migrationBuilder.DropTable(
                name: "Rays25");

            migrationBuilder.DropTable(
                name: "Rays26");

            migrationBuilder.DropTable(
                name: "Rays27");

            migrationBuilder.DropTable(
                name: "Rays28");

            migrationBuilder.DropTable(
                name: "Rays29");

            migrationBuilder.DropTable(
                name: "Rays3");

            migrationBuilder.DropTable(
                name: "Rays30");

            migrationBuilder.DropTable(
                name: "Rays31");

            migrationBuilder.DropTable(
                name: "Rays32");

            migrationBuilder.DropTable(
                name: "Rays33");

            migrationBuilder.DropTable(
                name: "Rays34");

            migrationBuilder.DropTable(
                name: "Rays35");

            migrationBuilder.DropTable(
                name: "Rays36");

            migrationBuilder.DropTable(
                name: "Rays37");

            migrationBuilder.DropTable(
                name: "Rays38");

            migrationBuilder.DropTable(
                name: "Rays39");

            migrationBuilder.DropTable(
                name: "Rays4");

            migrationBuilder.DropTable(
                name: "Rays40");

            migrationBuilder.DropTable(
                name: "Rays41");

            migrationBuilder.DropTable(
                name: "Rays42");

            migrationBuilder.DropTable(
                name: "Rays43");

            migrationBuilder.DropTable(
                name: "Rays44");

            migrationBuilder.DropTable(
                name: "Rays45");

            migrationBuilder.DropTable(
                name: "Rays46");

            migrationBuilder.DropTable(
                name: "Rays47");

            migrationBuilder.DropTable(
                name: "Rays48");

            migrationBuilder.DropTable(
                name: "Rays49");

            migrationBuilder.DropTable(
                name: "Rays5");

            migrationBuilder.DropTable(
                name: "Rays6");

            migrationBuilder.DropTable(
                name: "Rays7");

            migrationBuilder.DropTable(
                name: "Rays8");

            // LogEntryMetadata is dropped here, after the LogEntries tables that refer to it,
            // between Rays8 and Rays9, and before the remaining shared text tables below. The
            // shards drop independently of one another, so its position among them does not
            // affect the revert.
            migrationBuilder.DropTable(
                name: "LogEntryMetadata");

            migrationBuilder.DropTable(
                name: "Rays9");

            // The remaining shared text lookup tables go last, after every shard table and
            // LogEntryMetadata. Any row that could refer to one of their values is already gone
            // when they are dropped.
            migrationBuilder.DropTable(
                name: "StringsCategory");

            migrationBuilder.DropTable(
                name: "StringsException");

            migrationBuilder.DropTable(
                name: "StringsMessage");

            migrationBuilder.DropTable(
                name: "StringsStateType");

            migrationBuilder.DropTable(
                name: "StringsState");

            migrationBuilder.DropTable(
                name: "StringsAppData");

            migrationBuilder.DropTable(
                name: "StringsEntryProtocol");

            migrationBuilder.DropTable(
                name: "StringsEntryResource");

            migrationBuilder.DropTable(
                name: "StringsExitResult");

            migrationBuilder.DropTable(
                name: "StringsRouteLookup");

            migrationBuilder.DropTable(
                name: "StringsTag");
        }
    }
}
