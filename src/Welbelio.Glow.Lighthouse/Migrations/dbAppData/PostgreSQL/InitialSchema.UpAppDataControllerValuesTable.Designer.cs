#nullable disable
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        #nullable disable
        private void Up_17D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "appDataControllerValues_table",
                columns: table => new
                {
                    uuid = table.Column<Guid>(type: "uuid", nullable: false),
                    rowCreationUTCTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    integer1 = table.Column<int>(type: "integer", nullable: false),
                    integer2 = table.Column<int>(type: "integer", nullable: false),
                    integer3 = table.Column<int>(type: "integer", nullable: false),
                    integer4 = table.Column<int>(type: "integer", nullable: false),
                    lastModifyUTCTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    string1 = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    base16Binary1 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    float1 = table.Column<int>(type: "integer", nullable: false),
                    base16Binary2 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    float2 = table.Column<long>(type: "bigint", nullable: false),
                    float3 = table.Column<int>(type: "integer", nullable: false),
                    float4 = table.Column<int>(type: "integer", nullable: false),
                    float5 = table.Column<int>(type: "integer", nullable: false),
                    float6 = table.Column<int>(type: "integer", nullable: false),
                    string2 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    float10 = table.Column<int>(type: "integer", nullable: false),
                    base16String1 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    base16String2 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    base16Binary3 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    base16Binary4 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    string3 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    string4 = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    long1 = table.Column<long>(type: "bigint", nullable: false),
                    long2 = table.Column<long>(type: "bigint", nullable: true),
                    long3 = table.Column<long>(type: "bigint", nullable: false),
                    long4 = table.Column<long>(type: "bigint", nullable: false),
                    long5 = table.Column<long>(type: "bigint", nullable: false),
                    long0 = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_appDataControllerValues_table", x => x.uuid);
                });
        }
    }
}
