/*
 * Creates the SystemVariables table on SQL Server as one step of the DropAppDataTables migration.
 * The step is a private method of a partial class, so it runs only when other code in that class
 * calls it with the migration's MigrationBuilder. It defines the table's columns and adds no rows.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_91(MigrationBuilder migrationBuilder)
        {
            // Only columns are declared here: this call sets no primary key, index or foreign key.
            // Where both an explicit store type and a maxLength appear, the column gets the type
            // string, so Value_Text becomes nvarchar(max) even though its maxLength is 4096. Every
            // int and bigint column is NOT NULL except Value_Long2 and Value_Long5, while each
            // string and byte[] column allows null. No default is set here, so an insert must give
            // each NOT NULL number a value.
            migrationBuilder.CreateTable(
                name: "SystemVariables",
                columns: table => new
                {
                    Key = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Id = table.Column<long>(type: "bigint", nullable: false),
                    Value_Int = table.Column<int>(type: "int", nullable: false),
                    Value_Int2 = table.Column<int>(type: "int", nullable: false),
                    Value_Int3 = table.Column<int>(type: "int", nullable: false),
                    Value_Int4 = table.Column<int>(type: "int", nullable: false),
                    Value_Int5 = table.Column<long>(type: "bigint", nullable: false),
                    Value_Text = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    Value_Image = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    Value_Image_Width = table.Column<int>(type: "int", nullable: false),
                    Value_Image_Thumbnail = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    Value_Image_LastModified = table.Column<long>(type: "bigint", nullable: false),
                    Value_RefID = table.Column<int>(type: "int", nullable: false),
                    Value_Height = table.Column<int>(type: "int", nullable: false),
                    Value_Int__ = table.Column<int>(type: "int", nullable: false),
                    Value_Bit = table.Column<int>(type: "int", nullable: false),
                    Value_fTag1 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    Value_IntTag1 = table.Column<int>(type: "int", nullable: false),
                    Value_CVartxt = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    Value_CVarCharImage_text = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    Value_FriendDeviceKey = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Value_HostDeviceKey = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Value_fTag2 = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    Value_Text_html = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    Value_Long = table.Column<long>(type: "bigint", nullable: false),
                    Value_Long2 = table.Column<long>(type: "bigint", nullable: true),
                    Value_Long3 = table.Column<long>(type: "bigint", nullable: false),
                    Value_Long4 = table.Column<long>(type: "bigint", nullable: false),
                    Value_LCL = table.Column<long>(type: "bigint", nullable: false),
                    Value_Long5 = table.Column<long>(type: "bigint", nullable: true)
                });
        }
    }
}
