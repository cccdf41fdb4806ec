using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_95(MigrationBuilder migrationBuilder)
        {
            // SQLite does not enforce the declared maxLength values, so the limits hold only where
            // the app checks them. Only AutoUpdateChannel and SessionId among the numeric columns
            // accept null.
            migrationBuilder.CreateTable(
                name: "AppDataGlimmers",
                columns: table => new
                {
                    PKAppDataGlimmerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    LastTimeSeen = table.Column<long>(type: "INTEGER", nullable: false),
                    CPU_Usage = table.Column<int>(type: "INTEGER", nullable: false),
                    RAM_Usage = table.Column<int>(type: "INTEGER", nullable: false),
                    RAM_Total = table.Column<int>(type: "INTEGER", nullable: false),
                    Disk_Usage = table.Column<int>(type: "INTEGER", nullable: false),
                    Disk_Total = table.Column<long>(type: "INTEGER", nullable: false),
                    Label = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Categories = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    LastRebootLabel = table.Column<int>(type: "INTEGER", nullable: false),
                    LastRebootCategories = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    LastRebootServiceUptime = table.Column<long>(type: "INTEGER", nullable: false),
                    LastRebootSystemUptime = table.Column<int>(type: "INTEGER", nullable: false),
                    LastRebootRemote = table.Column<int>(type: "INTEGER", nullable: false),
                    LastRebootLocal = table.Column<int>(type: "INTEGER", nullable: false),
                    FrequencyRemote = table.Column<int>(type: "INTEGER", nullable: false),
                    AvailableCommands = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    FrequencyLocal = table.Column<int>(type: "INTEGER", nullable: false),
                    Extras = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    Description = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    Tags = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    Groups = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    GlimmerName = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    CustomBind = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    AutoUpdateMode = table.Column<long>(type: "INTEGER", nullable: false),
                    SessionId = table.Column<long>(type: "INTEGER", nullable: true),
                    PreviousSessionId = table.Column<long>(type: "INTEGER", nullable: false),
                    LatestError = table.Column<long>(type: "INTEGER", nullable: false),
                    Reboot = table.Column<long>(type: "INTEGER", nullable: false),
                    AutoUpdateChannel = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid key is stored as TEXT, so it compares as a string.
                    table.PrimaryKey("PK_AppDataGlimmers", x => x.PKAppDataGlimmerId);
                    // AutoUpdateChannel may be null, meaning no channel; such rows skip the check.
                    // A non-null value must match a PKAppDataUpdatingChannelID in
                    // AppDataUpdatingChannels, which this migration does not create. With no
                    // onDelete given, deleting a channel that rows still point to is refused while
                    // SQLite enforces foreign keys.
                    table.ForeignKey(
                        name: "FK_AppDataGlimmers_AppDataUpdatingChannels_AutoUpdateChannel",
                        column: x => x.AutoUpdateChannel,
                        principalTable: "AppDataUpdatingChannels",
                        principalColumn: "PKAppDataUpdatingChannelID");
                });

            // SQLite does not index foreign key columns by itself; this index serves lookups of
            // rows by channel and the check run when a channel is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AppDataGlimmers_AutoUpdateChannel",
                table: "AppDataGlimmers",
                column: "AutoUpdateChannel");
        }

        /// <inheritdoc />
        private void Down_95(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its index and every row in it;
            // AppDataUpdatingChannels is left in place.
            migrationBuilder.DropTable(
                name: "AppDataGlimmers");
        }
    }
}
