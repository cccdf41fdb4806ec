/*
 * Defines one numbered step of a partial Entity Framework Core migration class for SQLite. Up_87
 * creates the GlowHolograms table with a GUID key, and Down_87 drops that same table, so the two
 * steps undo each other. Neither step reads or changes any other table.
 */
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
        private void Up_87(MigrationBuilder migrationBuilder)
        {
            // On SQLite, Guid maps to TEXT, int and long both map to INTEGER, and byte[] maps to
            // BLOB. The maxLength values are kept in the model but SQLite does not enforce them.
            // For example, 16777216 is 2^24 bytes (16 MiB) for Data and FIberManagerLink, and
            // 262144 is 256 KiB. Only the string and byte[] columns, ListenerID_Get_Override and
            // TaskShowAs accept NULL. Every other column is NOT NULL, so each insert must give it
            // a value.
            migrationBuilder.CreateTable(
                name: "GlowHolograms",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "TEXT", nullable: false),
                    Type = table.Column<long>(type: "INTEGER", nullable: false),
                    User = table.Column<int>(type: "INTEGER", nullable: false),
                    Team = table.Column<int>(type: "INTEGER", nullable: false),
                    Process = table.Column<int>(type: "INTEGER", nullable: false),
                    MaintenanceOp = table.Column<int>(type: "INTEGER", nullable: false),
                    Status = table.Column<long>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    Data = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    TaskTreeResolverID = table.Column<int>(type: "INTEGER", nullable: false),
                    FIberManagerLink = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    MountID = table.Column<long>(type: "INTEGER", nullable: false),
                    HologramAttachedID = table.Column<int>(type: "INTEGER", nullable: false),
                    VariablesID = table.Column<int>(type: "INTEGER", nullable: false),
                    ParentID = table.Column<int>(type: "INTEGER", nullable: false),
                    MultiHologramExecuterID = table.Column<int>(type: "INTEGER", nullable: false),
                    TaskRules = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    Decision_Def = table.Column<int>(type: "INTEGER", nullable: false),
                    TaskMonitoring = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    TaskRepository = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    TaskStatusNeo = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    TaskStatusPrev = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    TaskPath = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    TaskCommand = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    ListenerID_Get = table.Column<long>(type: "INTEGER", nullable: false),
                    ListenerID_Get_Override = table.Column<long>(type: "INTEGER", nullable: true),
                    TaskStatus = table.Column<long>(type: "INTEGER", nullable: false),
                    TaskType = table.Column<long>(type: "INTEGER", nullable: false),
                    Mount2ID = table.Column<long>(type: "INTEGER", nullable: false),
                    TaskShowAs = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The only constraint declared is the primary key on ID. Columns such as
                    // ParentID and VariablesID get no foreign key or index here, so the database
                    // does not check them.
                    table.PrimaryKey("PK_GlowHolograms", x => x.ID);
                });
        }

        /// <inheritdoc />
        private void Down_87(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes all its rows. The name must match the one created in
            // Up_87 for the reversal to succeed.
            migrationBuilder.DropTable(
                name: "GlowHolograms");
        }
    }
}
