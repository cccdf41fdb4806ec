/*
 * Creates the SQL Server table AppData as one step of an Entity Framework Core migration, inside a
 * private helper of a partial migration class. The helper only queues the create operation on the
 * MigrationBuilder it is given; nothing reaches the database until the migration runs.
 */
#pragma warning disable CS8981

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_179(MigrationBuilder migrationBuilder)
        {
            // Each column's type string sets its SQL Server type. Columns marked nullable false,
            // such as kID, PCIP, NSB and the bit flags tomb and MSA, need a value in every
            // inserted row because no default is given here. The date columns dateRegisted and
            // dateLastModified are bigint, while only dateLastPacket is datetime2.
            migrationBuilder.CreateTable(
                name: "AppData",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    kID = table.Column<long>(type: "bigint", nullable: false),
                    kID_Parent = table.Column<int>(type: "int", nullable: false),
                    kID_Node = table.Column<int>(type: "int", nullable: false),
                    kID_User = table.Column<int>(type: "int", nullable: false),
                    data = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    timestamp = table.Column<long>(type: "bigint", nullable: false),
                    ID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    SSUID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    CSUID = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    PCIP = table.Column<int>(type: "int", nullable: false),
                    dateRegisted = table.Column<long>(type: "bigint", nullable: true),
                    dateLastModified = table.Column<long>(type: "bigint", nullable: true),
                    NCPN = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    tomb = table.Column<bool>(type: "bit", nullable: false),
                    MSA = table.Column<bool>(type: "bit", nullable: false),
                    NSB = table.Column<long>(type: "bigint", nullable: false),
                    NCVersion = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    NSBS = table.Column<long>(type: "bigint", nullable: false),
                    NCVersionAv = table.Column<long>(type: "bigint", nullable: true),
                    NACheck = table.Column<long>(type: "bigint", nullable: false),
                    NSRun = table.Column<long>(type: "bigint", nullable: false),
                    NSSys = table.Column<long>(type: "bigint", nullable: false),
                    dateLastPacket = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the Guid column id, named PK_AppData. kID and the kID_
                    // columns get no key or unique constraint in this method, so duplicate values
                    // in them are not rejected by this table definition.
                    table.PrimaryKey("PK_AppData", x => x.id);
                });
        }
    }
}
