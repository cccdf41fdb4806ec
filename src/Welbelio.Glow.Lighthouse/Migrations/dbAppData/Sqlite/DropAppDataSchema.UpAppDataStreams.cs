/*
 * Adds a SQLite migration step that creates the app_data_streams table, with a 64-bit
 * auto-incrementing key and one column per stored data field. The step is a private method of the
 * partial migration class and runs only when something calls it with the migration's builder. It
 * adds no indexes or foreign keys.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// The method only queues a create-table operation on the builder, so the table exists only
        /// after the migration is applied.
        /// </summary>
        private void Up_152(MigrationBuilder migrationBuilder)
        {
            // SQLite stores the bool, int and long columns as INTEGER and the Guid as TEXT. Only
            // usn, user_data, can_sensors, can_raw, hologram and gss allow null. The maxLength
            // values are EF model metadata, and SQLite does not enforce them.
            migrationBuilder.CreateTable(
                name: "app_data_streams",
                columns: table => new
                {
                    id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    object_id = table.Column<Guid>(type: "TEXT", nullable: false),
                    data_type = table.Column<int>(type: "INTEGER", nullable: false),
                    group_id = table.Column<int>(type: "INTEGER", nullable: false),
                    was_client_processed = table.Column<bool>(type: "INTEGER", nullable: false),
                    geohash = table.Column<int>(type: "INTEGER", nullable: false),
                    speed = table.Column<int>(type: "INTEGER", nullable: false),
                    usn = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    event_code = table.Column<int>(type: "INTEGER", nullable: false),
                    user_data = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    gpio_digital = table.Column<int>(type: "INTEGER", nullable: false),
                    can_sensors = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    can_raw = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    hologram = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    gss = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    notification_code = table.Column<int>(type: "INTEGER", nullable: false),
                    wilt_count = table.Column<long>(type: "INTEGER", nullable: false),
                    problem_count = table.Column<long>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Together with the Autoincrement annotation on id, this key makes id an alias
                    // of SQLite's rowid, and SQLite does not reuse the ids of deleted rows.
                    table.PrimaryKey("PK_app_data_streams", x => x.id);
                });
        }
    }
}
