/*
 * Creates the SQL Server table glow_app_data_aircraft as one step of the DropAppDataTables
 * migration. Up_151 is private, so it runs only when another member of this partial class calls
 * it, in whatever order that caller sets. Its one CreateTable call sets only column names, store
 * types, lengths and nullability.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_151(MigrationBuilder migrationBuilder)
        {
            // The explicit type argument sets each store type, so Path becomes nvarchar(max) while
            // its maxLength of 4096 stays only as metadata. ServiceID and Slug are capped at 32
            // characters, LastSeen at 256 and DisplayName at 2048. Columns marked nullable false,
            // such as AircraftID, UserID, Token and CreateTime, need a value on every insert. The
            // Guid, long, int and bool columns map to uniqueidentifier, bigint, int and bit, and
            // TargetPosition is a nullable datetime2.
            migrationBuilder.CreateTable(
                name: "glow_app_data_aircraft",
                columns: table => new
                {
                    AircraftID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    AircraftTokenId = table.Column<long>(type: "bigint", nullable: false),
                    Enabled = table.Column<int>(type: "int", nullable: false),
                    AttributesType = table.Column<int>(type: "int", nullable: false),
                    Acceleration = table.Column<int>(type: "int", nullable: false),
                    Path = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    UserID = table.Column<long>(type: "bigint", nullable: false),
                    ServiceID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Slug = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    DisplayName = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    DestinationPowerSwitch = table.Column<int>(type: "int", nullable: false),
                    TargetAttributes = table.Column<long>(type: "bigint", nullable: true),
                    InitialPower = table.Column<long>(type: "bigint", nullable: true),
                    TriggerPower = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UploadedPower = table.Column<bool>(type: "bit", nullable: false),
                    TargetWaypointIndex = table.Column<bool>(type: "bit", nullable: false),
                    TargetHologramID = table.Column<long>(type: "bigint", nullable: false),
                    LastSeen = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    InFlight = table.Column<long>(type: "bigint", nullable: false),
                    UploadProcessed = table.Column<long>(type: "bigint", nullable: true),
                    FlightCount = table.Column<long>(type: "bigint", nullable: false),
                    Token = table.Column<long>(type: "bigint", nullable: false),
                    CreateTime = table.Column<long>(type: "bigint", nullable: false),
                    TargetPosition = table.Column<DateTime>(type: "datetime2", nullable: true)
                });
        }
    }
}
