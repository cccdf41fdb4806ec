/*
 * Part of an Entity Framework Core migration for SQLite. Up_74 creates the "fiberkeys" table with
 * a GUID primary key and about thirty columns of integers, text and binary data. Nullable
 * reference types are disabled for the whole file, so no nullable annotations or warnings apply to
 * the generated code.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_74(MigrationBuilder migrationBuilder)
        {
            // SQLite has only a few storage classes. The Guid id maps to TEXT, and every int or
            // long property maps to INTEGER. SQLite does not enforce declared lengths, so
            // maxLength values such as 4096 or 16777216 are model metadata, not limits the
            // database checks. String and byte[] columns accept null. Value-type columns are NOT
            // NULL, except renewleappftimeout and status, so an insert must supply all the others.
            migrationBuilder.CreateTable(
                name: "fiberkeys",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "TEXT", nullable: false),
                    createdon = table.Column<long>(type: "INTEGER", nullable: false),
                    lastusedon = table.Column<int>(type: "INTEGER", nullable: false),
                    fibersrv_id = table.Column<int>(type: "INTEGER", nullable: false),
                    fibercln_id = table.Column<int>(type: "INTEGER", nullable: false),
                    reqrsprule_id = table.Column<int>(type: "INTEGER", nullable: false),
                    sta_reason = table.Column<long>(type: "INTEGER", nullable: false),
                    sta_msg = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    fkey = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    pkey = table.Column<int>(type: "INTEGER", nullable: false),
                    rqckey = table.Column<byte[]>(type: "BLOB", maxLength: 16777216, nullable: true),
                    rrpkey = table.Column<long>(type: "INTEGER", nullable: false),
                    rqcpvtkey = table.Column<int>(type: "INTEGER", nullable: false),
                    rqcsslkey = table.Column<int>(type: "INTEGER", nullable: false),
                    rrppvtkey = table.Column<int>(type: "INTEGER", nullable: false),
                    rrpsslkey = table.Column<int>(type: "INTEGER", nullable: false),
                    server_hostname = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    ipv4 = table.Column<int>(type: "INTEGER", nullable: false),
                    ipv6 = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    kxsrv_url = table.Column<string>(type: "TEXT", maxLength: 262144, nullable: true),
                    serversw_ipv4 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    serversw_ipv6 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    qclxktoken = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true),
                    gkey = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    lkey = table.Column<long>(type: "INTEGER", nullable: false),
                    renewleappftimeout = table.Column<long>(type: "INTEGER", nullable: true),
                    usedrequestkeyid = table.Column<long>(type: "INTEGER", nullable: false),
                    usedreportedtimes = table.Column<long>(type: "INTEGER", nullable: false),
                    lastupdate = table.Column<long>(type: "INTEGER", nullable: false),
                    status = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key on id is the only constraint this step declares, so columns
                    // such as fibersrv_id, fibercln_id and reqrsprule_id get no foreign-key check
                    // here.
                    table.PrimaryKey("PK_fiberkeys", x => x.id);
                });
        }
    }
}
