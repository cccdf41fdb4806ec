/*
 * Creates the SQL Server table glowProperties as one step of the DropAppDataTables migration. Each
 * row has an identity id and an app_uuid, followed by value_ columns that hold typed values. These
 * include strings, numbers, booleans, timestamps, timespans, raw bytes and encrypted data or
 * locations, and most of the typed values are paired with an int index column.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_162(MigrationBuilder migrationBuilder)
        {
            // The id column is an identity that starts at 1 and steps by 1. Every non-nullable
            // column is declared without a default value, so inserts must supply it. Where an
            // explicit nvarchar(max) or varbinary(max) type is given, that type sets the SQL
            // column, and maxLength is only recorded as model metadata. Passing null constraints
            // declares no primary key or index in this call.
            migrationBuilder.CreateTable(
                name: "glowProperties",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    app_uuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    value_keyIndex = table.Column<int>(type: "int", nullable: false),
                    value_stringIndex = table.Column<int>(type: "int", nullable: false),
                    value_booleanActual = table.Column<bool>(type: "bit", nullable: false),
                    value_numberIndex = table.Column<int>(type: "int", nullable: false),
                    value_rawIndex = table.Column<int>(type: "int", nullable: false),
                    value_serviceUUID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    value_statusIndex = table.Column<int>(type: "int", nullable: false),
                    value_string = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    value_timestampIndex = table.Column<int>(type: "int", nullable: false),
                    value_s3_url = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    value_ecrypted_location = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    value_raw = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    value_ecrypted_data = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    value_number = table.Column<int>(type: "int", nullable: false),
                    value_timestamp = table.Column<long>(type: "bigint", nullable: false),
                    value_timespan = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: null);
        }
    }
}
