using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        /// <inheritdoc />
        private void Up_18D(MigrationBuilder migrationBuilder)
        {

            migrationBuilder.CreateTable(
                name: "AppFSMMachineStates23",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    ScannerFirmwareVersion = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    SerialChannelSecurity = table.Column<int>(type: "int", nullable: false),
                    SerialChannelCBaud = table.Column<int>(type: "int", nullable: false),
                    SerialChannelPar = table.Column<int>(type: "int", nullable: false),
                    SerialChannelBits = table.Column<int>(type: "int", nullable: false),
                    SerialChannelBufferLength = table.Column<int>(type: "int", nullable: false),
                    SerialChannelMSD = table.Column<long>(type: "bigint", nullable: false),
                    SerialChannelStop = table.Column<int>(type: "int", nullable: false),
                    SerialChannelTimeout = table.Column<long>(type: "bigint", nullable: false),
                    SysBIOSMode = table.Column<int>(type: "int", nullable: false),
                    SWState = table.Column<int>(type: "int", nullable: false),
                    MachineState = table.Column<int>(type: "int", nullable: false),
                    NetworkReplyLength = table.Column<int>(type: "int", nullable: false),
                    RFCommands = table.Column<int>(type: "int", nullable: false),
                    TargetTag = table.Column<bool>(type: "tinyint(1)", nullable: true),
                    FSMTransitionRequests = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    FSMMode = table.Column<int>(type: "int", nullable: false),
                    PresentTag = table.Column<bool>(type: "tinyint(1)", nullable: true),
                    AntennaLevel = table.Column<int>(type: "int", nullable: false),
                    RadioTransmitPower = table.Column<int>(type: "int", nullable: false),
                    RequestID = table.Column<int>(type: "int", nullable: false),
                    LastASCOMerrno = table.Column<int>(type: "int", nullable: false),
                    RAMUploadOffset = table.Column<uint>(type: "int unsigned", nullable: false),
                    RadioTransmitAddress = table.Column<int>(type: "int", nullable: false),
                    RetryTransmissionOnFailCount = table.Column<int>(type: "int", nullable: false),
                    RetryTransmissionOnFailDelay = table.Column<int>(type: "int", nullable: false),
                    TransmitFailureDelay = table.Column<int>(type: "int", nullable: false),
                    RadioTransmitDiversity = table.Column<int>(type: "int", nullable: false),
                    RadioChannel = table.Column<int>(type: "int", nullable: false),
                    RadioNetworkId = table.Column<int>(type: "int", nullable: false),
                    RadioCoding = table.Column<int>(type: "int", nullable: false),
                    UnixRadioChannelStatus = table.Column<int>(type: "int", nullable: false),
                    XXRegisters = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    AdvancedRFCaps = table.Column<int>(type: "int", nullable: false),
                    TXErrcnt = table.Column<int>(type: "int", nullable: false),
                    Txlen = table.Column<int>(type: "int", nullable: false),
                    ManagementSerialNumber = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    HardwareIdentifier = table.Column<int>(type: "int", nullable: false),
                    ProductionNumber = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    HardwareVersion = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    TemperatureCelsius = table.Column<double>(type: "double", nullable: true),
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineStates23", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineStates23_AppFSMMachines23_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            migrationBuilder.CreateTable(
                name: "AppFSMMachineTag23",
                columns: table => new
                {
                    FSMId = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    TagId = table.Column<long>(type: "bigint", nullable: false),
                    Value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachineTag23", x => new { x.FSMId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag23_AppFSMBucketTags23_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppFSMMachineTag23_AppFSMMachines23_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
