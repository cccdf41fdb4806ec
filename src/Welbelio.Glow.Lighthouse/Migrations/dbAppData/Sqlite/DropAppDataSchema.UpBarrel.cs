using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_170(MigrationBuilder migrationBuilder)
        {
            // SQLite stores these columns by type affinity and does not enforce maxLength, so the
            // 32, 1024, 262144 and 16777216 limits reach only the EF model and not the database.
            // EF Core's SQLite provider keeps each Guid as TEXT and each bool as INTEGER 0 or 1.
            // The counter and ID columns are non-nullable with no default, so every insert must
            // supply a value, except HBID, which the autoincrement primary key assigns.
            migrationBuilder.CreateTable(
                name: "Barrel",
                columns: table => new
                {
                    HBID = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BarrelID = table.Column<Guid>(type: "TEXT", nullable: false),
                    ChildCount = table.Column<int>(type: "INTEGER", nullable: false),
                    HolstererCount = table.Column<int>(type: "INTEGER", nullable: false),
                    LastSyncRun = table.Column<bool>(type: "INTEGER", nullable: false),
                    CurrentSyncRun = table.Column<int>(type: "INTEGER", nullable: false),
                    NextSyncRun = table.Column<int>(type: "INTEGER", nullable: false),
                    Alias = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    ContactPhoeSID = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedByAlias = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    CreatedByHolstererID = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedByHolstererName = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    SyncBarrelKey = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    ServerPSID = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    PublicPSID = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    HolsterInviteID = table.Column<int>(type: "INTEGER", nullable: false),
                    HologramID = table.Column<long>(type: "INTEGER", nullable: false),
                    ProjectorID = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Barrel", x => x.HBID);
                });
        }
    }
}
