/*
 * Adds a private step to the DropAppDataTables migration that creates the VirtualFolders table on
 * SQL Server through the supplied MigrationBuilder. The step only adds an operation to that
 * builder, so the table is created when the migration's operations run. It does not declare keys
 * or indexes. Every column is named in lower case, and its SQL Server type is given as an explicit
 * type string.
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
        private void Up_108(MigrationBuilder migrationBuilder)
        {
            // The explicit type strings decide the storage, so the columns typed nvarchar(max) or
            // varbinary(max) are not limited in the database to the maxLength values they carry,
            // while nvarchar(32), nvarchar(256) and nvarchar(1024) are. Every integer column is
            // nullable: false, so each inserted row must give a value for all of them, except
            // datecreated and datedeleted, which are the only nullable bigint columns. All string
            // and byte-array columns are nullable. The date columns are stored as bigint rather
            // than a SQL date type.
            migrationBuilder.CreateTable(
                name: "VirtualFolders",
                columns: table => new
                {
                    uniqueid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    currentsize = table.Column<long>(type: "bigint", nullable: false),
                    currentsubfoldercount = table.Column<int>(type: "int", nullable: false),
                    currentfilecount = table.Column<int>(type: "int", nullable: false),
                    ownerid = table.Column<int>(type: "int", nullable: false),
                    groupid = table.Column<int>(type: "int", nullable: false),
                    permissions = table.Column<long>(type: "bigint", nullable: false),
                    metadata = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    data = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    datacompressmode = table.Column<int>(type: "int", nullable: false),
                    datahash = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    datasize = table.Column<long>(type: "bigint", nullable: false),
                    dataversion = table.Column<int>(type: "int", nullable: false),
                    encryptionmode = table.Column<int>(type: "int", nullable: false),
                    versionisautoincrementing = table.Column<int>(type: "int", nullable: false),
                    versionseedincreaser = table.Column<int>(type: "int", nullable: false),
                    mimetype = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    mimetypedescriptiondatafilesize = table.Column<int>(type: "int", nullable: false),
                    sha256 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    sha1 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    md5 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    crc64 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    crc32 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    name = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    dateaccessed = table.Column<long>(type: "bigint", nullable: false),
                    datecreated = table.Column<long>(type: "bigint", nullable: true),
                    datemodified = table.Column<long>(type: "bigint", nullable: false),
                    datemetadatamodified = table.Column<long>(type: "bigint", nullable: false),
                    datedatamodified = table.Column<long>(type: "bigint", nullable: false),
                    datedeleted = table.Column<long>(type: "bigint", nullable: true)
                });
        }
    }
}
