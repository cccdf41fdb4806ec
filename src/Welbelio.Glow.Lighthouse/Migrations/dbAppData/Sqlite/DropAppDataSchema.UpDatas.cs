/*
 * Adds a private step, Up_163, to the DropAppDataSchema migration; it builds the SQLite table
 * datas through the EF Core MigrationBuilder. Because the step is private, it runs only when
 * another member of this partial class calls it with that class's builder, so its place in the
 * migration's order is decided there.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_163(MigrationBuilder migrationBuilder)
        {
            // Each CLR type maps to a SQLite storage class: Guid and DateTime become TEXT, while
            // long, int and bool become INTEGER, so is_on and bank_bottom hold 0 or 1. SQLite does
            // not enforce the maxLength values on TEXT columns, so they only record the intended
            // limits. Nullability is set per column; for example, coil_left_flipper allows null
            // but diag_e2914 does not. The constraints block is empty, so this call declares no
            // primary key or other constraint.
            migrationBuilder.CreateTable(
                name: "datas",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    revision_nr = table.Column<long>(type: "INTEGER", nullable: false),
                    creator_user_id = table.Column<int>(type: "INTEGER", nullable: false),
                    editor_user_id = table.Column<int>(type: "INTEGER", nullable: false),
                    benchmark = table.Column<int>(type: "INTEGER", nullable: false),
                    load = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    time = table.Column<long>(type: "INTEGER", nullable: false),
                    item_id = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    sensor_id = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    position_name = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    lights_solenoids = table.Column<int>(type: "INTEGER", nullable: false),
                    coil_left_flipper = table.Column<long>(type: "INTEGER", nullable: true),
                    coil_left_flipper_ever = table.Column<long>(type: "INTEGER", nullable: true),
                    status_text = table.Column<string>(type: "TEXT", nullable: true),
                    is_on = table.Column<bool>(type: "INTEGER", nullable: false),
                    bank_bottom = table.Column<bool>(type: "INTEGER", nullable: false),
                    diag_e291 = table.Column<long>(type: "INTEGER", nullable: false),
                    diag_cpurom = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    diag_e2914 = table.Column<long>(type: "INTEGER", nullable: false),
                    diag_e2915 = table.Column<long>(type: "INTEGER", nullable: true),
                    diag_e2918 = table.Column<long>(type: "INTEGER", nullable: false),
                    diag_e2919 = table.Column<long>(type: "INTEGER", nullable: false),
                    diag_e2920 = table.Column<long>(type: "INTEGER", nullable: false),
                    listen_stamp = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                });
        }
    }
}
