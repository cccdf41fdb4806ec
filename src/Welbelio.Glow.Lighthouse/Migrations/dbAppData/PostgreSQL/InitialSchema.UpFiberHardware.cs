/*
 * Creates the FiberHardware table in PostgreSQL as one private step, Up_230, of the partial
 * InitialSchema migration. The table records per-row CPU, GPU, memory, disk and IPv4 range data,
 * keyed by a database-generated bigint ID.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_230(MigrationBuilder migrationBuilder)
        {
            // Only the text and bytea columns are nullable; every numeric and boolean column
            // requires a value. IdentityByDefaultColumn lets PostgreSQL generate ID when an insert
            // omits it but still accepts an explicit value. The bytea type string carries no
            // length, so the 16777216 maxLength is model metadata that the column itself does not
            // enforce. The IPv4 bounds use bigint, which holds any unsigned 32-bit value such as
            // 4294967295, above integer's maximum of 2147483647.
            migrationBuilder.CreateTable(
                name: "FiberHardware",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    GUID = table.Column<Guid>(type: "uuid", nullable: false),
                    CPUCores = table.Column<int>(type: "integer", nullable: false),
                    CPUThreading = table.Column<int>(type: "integer", nullable: false),
                    HasGPU = table.Column<bool>(type: "boolean", nullable: false),
                    MinMemoryAllocationMB = table.Column<int>(type: "integer", nullable: false),
                    MaxMemoryAllocationMB = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    Status = table.Column<int>(type: "integer", nullable: false),
                    CPUModel = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    TotalMemoryMB = table.Column<int>(type: "integer", nullable: false),
                    GPUModel = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    CPUFeatures = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    CPUCacheSizes = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    DiskBenchmarks = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    CPUFrequenseMHz = table.Column<int>(type: "integer", nullable: false),
                    StartRangeIPv4 = table.Column<long>(type: "bigint", nullable: false),
                    EndRangeIPv4 = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Only ID is constrained here; GUID gets no unique constraint or index in this
                    // step.
                    table.PrimaryKey("PK_FiberHardware", x => x.ID);
                });
        }
    }
}
