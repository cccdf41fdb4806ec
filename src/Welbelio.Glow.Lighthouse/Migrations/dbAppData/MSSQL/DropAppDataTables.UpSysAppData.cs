/*
 * Part of the partial migration class DropAppDataTables: it adds a private step, Up_82, that uses
 * the supplied MigrationBuilder to queue creation of the SQL Server table sysAppData. Being
 * private, the step has effect only when another member of the same class calls it with that
 * class's builder.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_82(MigrationBuilder migrationBuilder)
        {
            // The table gets a uniqueidentifier ID, a bigint timestamp and numbered generic int,
            // bigint, text and binary columns. This call declares no primary key, index or other
            // constraint. The explicit type strings set the SQL column types, so Text1, Text3 and
            // Text4 become nvarchar(max) and both blobs become varbinary(max), whatever their
            // maxLength values say. The Text2, Text5 to Text8 lengths match their declared
            // nvarchar sizes, for example 32 for Text5. Every int column and most bigint columns
            // are NOT NULL. Long4, Long8 and every text and blob column accept NULL.
            migrationBuilder.CreateTable(
                name: "sysAppData",
                columns: table => new
                {
                    sysAppDataID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    sysAppDataRecordedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    sysAppDataDBVersion = table.Column<int>(type: "int", nullable: false),
                    sysAppDataInt1 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataInt2 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataInt3 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataLong1 = table.Column<long>(type: "bigint", nullable: false),
                    sysAppDataText1 = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    sysAppDataBlob1 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    sysAppDataInt4 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataBlob2 = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    sysAppDataLong2 = table.Column<long>(type: "bigint", nullable: false),
                    sysAppDataInt5 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataInt6 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataInt7 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataInt8 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataText2 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    sysAppDataInt9 = table.Column<int>(type: "int", nullable: false),
                    sysAppDataText3 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    sysAppDataText4 = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    sysAppDataText5 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    sysAppDataText6 = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    sysAppDataText7 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    sysAppDataText8 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    sysAppDataLong3 = table.Column<long>(type: "bigint", nullable: false),
                    sysAppDataLong4 = table.Column<long>(type: "bigint", nullable: true),
                    sysAppDataLong5 = table.Column<long>(type: "bigint", nullable: false),
                    sysAppDataLong6 = table.Column<long>(type: "bigint", nullable: false),
                    sysAppDataLong7 = table.Column<long>(type: "bigint", nullable: false),
                    sysAppDataLong8 = table.Column<long>(type: "bigint", nullable: true)
                });
        }
    }
}
