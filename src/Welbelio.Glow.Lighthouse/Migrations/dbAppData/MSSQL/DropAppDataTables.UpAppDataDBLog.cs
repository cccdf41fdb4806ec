/*
 * Part of an Entity Framework Core migration class targeting SQL Server: Up_78 adds the
 * AppDataDBLog table, with one row per logged request-response interaction keyed by a GUID.
 * Because the method is private, it only takes effect when another member of this partial class
 * calls it during the migration's Up step.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
#nullable disable
namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        /// <summary>
        /// Defines only the table; it adds no indexes or foreign keys, so lookups by
        /// Application_ID, RequestId or VendorID rely on the primary key alone.
        /// </summary>
        private void Up_78(MigrationBuilder migrationBuilder)
        {
            // Numeric columns are required except IP and VendorID, so inserts must supply every
            // other number, and all text and binary columns accept null. The size hints work out
            // to 1024 * 4 = 4096 characters for sql, 1024 * 256 = 262144 for the two VendorPage
            // columns, and 16777216 bytes (16 MiB) for each binary column. The key constraint is
            // named AppDataDBLog_PK on id, and the comment argument is stored as the table's
            // description in the database.
            migrationBuilder.CreateTable(name: "AppDataDBLog", columns: table => new {
                id = table.Column<Guid>(type: "uniqueidentifier", nullable: false), 
                Application_ID = table.Column<long>(type: "bigint", nullable: false), 
                Origin_Device = table.Column<int>(type: "int", nullable: false), 
                CountryNumber = table.Column<int>(type: "int", nullable: false), 
                ResponseCode = table.Column<int>(type: "int", nullable: false), 
                ResponseStatus = table.Column<int>(type: "int", nullable: false), 
                RequestId = table.Column<long>(type: "bigint", nullable: false), 
                sql = table.Column<string>(type: "nvarchar(max)", maxLength: 1024 * 4, nullable: true), 
                extradata = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true), 
                extradata_size = table.Column<int>(type: "int", nullable: false), 
                additionaldata = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true), 
                AdditionalDataSize = table.Column<long>(type: "bigint", nullable: false), 
                order_status = table.Column<int>(type: "int", nullable: false), 
                payment_status = table.Column<int>(type: "int", nullable: false), 
                shipping_status = table.Column<int>(type: "int", nullable: false), 
                http_code = table.Column<int>(type: "int", nullable: false), 
                Version_String = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true), 
                UserAgent = table.Column<int>(type: "int", nullable: false), 
                VendorPage_Method = table.Column<string>(type: "nvarchar(max)", maxLength: 1024 * 256, nullable: true), 
                VendorPage_ID = table.Column<string>(type: "nvarchar(max)", maxLength: 1024 * 256, nullable: true), 
                CartGUID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true), 
                TransactionGUID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true), 
                CartKey = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true), 
                accounting = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true), 
                LoginTime = table.Column<long>(type: "bigint", nullable: false), 
                IP = table.Column<long>(type: "bigint", nullable: true), 
                ResponseId = table.Column<long>(type: "bigint", nullable: false), 
                RequestExecutionTime = table.Column<long>(type: "bigint", nullable: false), 
                Method_ID = table.Column<long>(type: "bigint", nullable: false), 
                VendorID = table.Column<long>(type: "bigint", nullable: true)
            }, constraints: table => table.PrimaryKey(name: "AppDataDBLog_PK", columns: x => x.id), comment: "This is where all request-response interactions are logged. This is how the service provider (eg Welbelio Cartage) is keeping track of its customers'(eg stores) actions");
        }
    }
}
