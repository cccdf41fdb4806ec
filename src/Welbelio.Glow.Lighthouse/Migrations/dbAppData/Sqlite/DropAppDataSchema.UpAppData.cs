/*
 * Builds the AppData table on SQLite as one private step of the DropAppDataSchema migration's
 * upgrade, taking the MigrationBuilder it is given. It declares the columns with their SQLite
 * storage types, nullability and length limits. It then makes id the primary key. Nothing is
 * returned, and the method only queues the table creation on the builder.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_73(MigrationBuilder migrationBuilder)
        {
            // Guid ids are stored as TEXT, long and int values as INTEGER, and byte arrays as
            // BLOB. Only error_message, mime, date, name, commit_message, svalue, svalue1,
            // svalue2, value, value1, deleted and DeleteTimestamp accept NULL, so inserts must
            // supply every other column. The maxLength figures are kept as model metadata, since
            // SQLite itself does not enforce declared lengths. For example, 16777216 is 2^24, or
            // 16 MiB for the BLOB columns, and 262144 is 256 Ki characters.
            migrationBuilder.CreateTable(
                name: "AppData",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    appid = table.Column<long>(type: "INTEGER", nullable: false),
                    type = table.Column<int>(type: "INTEGER", nullable: false),
                    Data_type = table.Column<int>(type: "INTEGER", nullable: false),
                    job = table.Column<int>(type: "INTEGER", nullable: false),
                    session = table.Column<int>(type: "INTEGER", nullable: false),
                    error = table.Column<long>(type: "INTEGER", nullable: false),
                    error_message = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    mime = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    counter = table.Column<int>(type: "INTEGER", nullable: false),
                    date = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    lvalue = table.Column<long>(type: "INTEGER", nullable: false),
                    ival1 = table.Column<int>(type: "INTEGER", nullable: false),
                    ival2 = table.Column<int>(type: "INTEGER", nullable: false),
                    ival3 = table.Column<int>(type: "INTEGER", nullable: false),
                    ival4 = table.Column<int>(type: "INTEGER", nullable: false),
                    name = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    commit_hash = table.Column<int>(type: "INTEGER", nullable: false),
                    commit_message = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    svalue = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    svalue1 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    svalue2 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    value = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    value1 = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    OriginAppID = table.Column<long>(type: "INTEGER", nullable: false),
                    deleted = table.Column<long>(type: "INTEGER", nullable: true),
                    CreateTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    InsertTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    XTimestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    DeleteTimestamp = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers id alone, and this method adds no other index. Queries on
                    // columns such as appid or OriginAppID therefore cannot use an index created
                    // here.
                    table.PrimaryKey("PK_AppData", x => x.id);
                });
        }
    }
}
