/*
 * Builds and removes the SQLite Backup table as part of the DropAppDataSchema migration. Up_71
 * creates the table with a Guid key stored as TEXT and many INTEGER, TEXT and BLOB columns, and
 * Down_71 undoes it by dropping the whole table. Each method only queues operations on the
 * MigrationBuilder it is given.
 */
using System;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Migration
{
    /// <summary>
    /// Every C# int and long column here maps to SQLite INTEGER, which holds up to 64-bit signed
    /// values, so both widths share one storage type. Columns with nullable: false must be given a
    /// value on each insert.
    /// </summary>
    private void Up_71(MigrationBuilder migrationBuilder)
    {
        // SQLite does not enforce the maxLength values; the declared types stay plain TEXT and
        // BLOB. A HostName longer than 4096 characters can therefore still be stored.
        migrationBuilder.CreateTable(
            name: "Backup",
            columns: table => new
            {
                Id = table.Column<Guid>(type: "TEXT", nullable: false),
                Iteration_ID = table.Column<long>(type: "INTEGER", nullable: false),
                Snap_Id = table.Column<int>(type: "INTEGER", nullable: false),
                Snap_Index = table.Column<int>(type: "INTEGER", nullable: false),
                Operation_Id = table.Column<int>(type: "INTEGER", nullable: false),
                Script_Id = table.Column<int>(type: "INTEGER", nullable: false),
                Serial = table.Column<long>(type: "INTEGER", nullable: false),
                HostName = table.Column<string>(type: "TEXT", nullable: true, maxLength: 4096),
                Script = table.Column<byte[]>(type: "BLOB", nullable: true, maxLength: 16777216),
                Creator_Id = table.Column<int>(type: "INTEGER", nullable: false),
                Creator = table.Column<byte[]>(type: "BLOB", nullable: true, maxLength: 16777216),
                DateTimeStamp = table.Column<long>(type: "INTEGER", nullable: false),
                Order_Id = table.Column<int>(type: "INTEGER", nullable: false),
                Creator_ClientId = table.Column<int>(type: "INTEGER", nullable: false),
                Creator_MDID = table.Column<int>(type: "INTEGER", nullable: false),
                Order_ClientId = table.Column<int>(type: "INTEGER", nullable: false),
                Peer_IP = table.Column<string>(type: "TEXT", nullable: true, maxLength: 1024),
                Order_MDID = table.Column<int>(type: "INTEGER", nullable: false),
                LocalNextKey = table.Column<string>(type: "TEXT", nullable: true, maxLength: 262144),
                PrevSignature = table.Column<string>(type: "TEXT", nullable: true, maxLength: 262144),
                FGuid = table.Column<string>(type: "TEXT", nullable: true, maxLength: 32),
                Nonce = table.Column<string>(type: "TEXT", nullable: true, maxLength: 32),
                BKey = table.Column<string>(type: "TEXT", nullable: true, maxLength: 1024),
                RndGuid = table.Column<string>(type: "TEXT", nullable: true, maxLength: 256),
                PrevSerial = table.Column<long>(type: "INTEGER", nullable: false),
                SystemIdentifier = table.Column<long>(type: "INTEGER", nullable: true),
                Interface_Width = table.Column<long>(type: "INTEGER", nullable: false),
                InterfaceSpeed = table.Column<long>(type: "INTEGER", nullable: false),
                Interface_Height = table.Column<long>(type: "INTEGER", nullable: false),
                Signal_Peer_IteratorID = table.Column<long>(type: "INTEGER", nullable: true)
            },
            constraints: table =>
            {
                // Id is the only key column. The PK_Backup constraint rejects a second row with
                // the same Id.
                table.PrimaryKey("PK_Backup", x => x.Id);
            });
    }

    private void Down_71(MigrationBuilder migrationBuilder)
    {
        // Dropping the table removes every row it holds, so running Down_71 after data is written
        // discards that data.
        migrationBuilder.DropTable(
            name: "Backup");
    }
}
