/*
 * Creates two MySQL tables, _AppSettingPrivates and _AppSettings, through the EF Core migration
 * builder, as a private step of the v0 migration class. The two tables have almost the same
 * columns. _AppSettingPrivates lets most of its string and binary columns hold NULL, while
 * _AppSettings requires them and adds further int, bool and bigint columns. Neither table has a
 * foreign key, so the two CreateTable calls do not depend on each other's order.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    [DbContext(typeof(dbAppDataSchemaContext_MySql))]
    [Migration("20240312115834_v0")]
    public partial class v0: Migration
    {
        /// <inheritdoc />
        private void Up_V0_140(MigrationBuilder migrationBuilder)
        {
            // The Guid column is stored as char(36) text with an ascii_general_ci collation, so it
            // compares case-insensitively. The maxLength values only describe the model, because
            // each column's store type is given explicitly. For example, s1 is TEXT, which holds
            // up to 65,535 bytes, not 1,024. The blob maxLength is 16,777,216, which is 2^24. In
            // this table plc_0 is a tinyint(1) bool, and ivs, s1, s2, s3, blob1 and blob2 are
            // nullable.
            migrationBuilder.CreateTable(
                name: "_AppSettingPrivates",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    h1 = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    b1 = table.Column<int>(type: "int", nullable: false),
                    h2 = table.Column<int>(type: "int", nullable: false),
                    plc_0 = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    plc_1 = table.Column<int>(type: "int", nullable: false),
                    plc_2 = table.Column<int>(type: "int", nullable: false),
                    ivs = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    plc_4 = table.Column<int>(type: "int", nullable: false),
                    s1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    plc_5 = table.Column<int>(type: "int", nullable: false),
                    s2 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    s3 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    blob1 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    blob2 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    plc_6 = table.Column<int>(type: "int", nullable: false),
                    bi1 = table.Column<long>(type: "bigint", nullable: false),
                    bi2 = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The id column is an auto-incrementing identity bigint and is the only
                    // primary key column. The utf8mb4 annotation after this block sets the table's
                    // default character set, on top of the per-column annotations.
                    table.PrimaryKey("PK__AppSetti__3213E83F91498902", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");

            // This table repeats the shared columns of _AppSettingPrivates but differs in three
            // ways. ivs, s1, s2, s3, blob1 and blob2 are NOT NULL here, so an insert must supply a
            // value for each of them. plc_0 is an int rather than a bool. The extra columns k1,
            // u1, plc_3, i1, plc_7, i2 and bi3 are also all NOT NULL.
            migrationBuilder.CreateTable(
                name: "_AppSettings",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false).Annotation("MySql:ValueGenerationStrategy", MySqlValueGenerationStrategy.IdentityColumn),
                    h1 = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    b1 = table.Column<int>(type: "int", nullable: false),
                    h2 = table.Column<int>(type: "int", nullable: false),
                    k1 = table.Column<int>(type: "int", nullable: false),
                    u1 = table.Column<bool>(type: "tinyint(1)", nullable: false),
                    plc_0 = table.Column<int>(type: "int", nullable: false),
                    plc_1 = table.Column<int>(type: "int", nullable: false),
                    plc_2 = table.Column<int>(type: "int", nullable: false),
                    plc_3 = table.Column<int>(type: "int", nullable: false),
                    plc_4 = table.Column<int>(type: "int", nullable: false),
                    plc_5 = table.Column<int>(type: "int", nullable: false),
                    ivs = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    s1 = table.Column<string>(type: "TEXT", maxLength: 1024, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    s2 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    s3 = table.Column<string>(type: "longtext", maxLength: 262144, nullable: false)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    blob1 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: false),
                    blob2 = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: false),
                    plc_6 = table.Column<int>(type: "int", nullable: false),
                    i1 = table.Column<int>(type: "int", nullable: false),
                    plc_7 = table.Column<int>(type: "int", nullable: false),
                    i2 = table.Column<int>(type: "int", nullable: false),
                    bi1 = table.Column<long>(type: "bigint", nullable: false),
                    bi2 = table.Column<long>(type: "bigint", nullable: false),
                    bi3 = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key uses the same constraint name as the one on
                    // _AppSettingPrivates. As in that table, id is generated by the database on
                    // insert.
                    table.PrimaryKey("PK__AppSetti__3213E83F91498902", x => x.id);
                })
                .Annotation("MySql:CharSet", "utf8mb4");
        }
    }
}
