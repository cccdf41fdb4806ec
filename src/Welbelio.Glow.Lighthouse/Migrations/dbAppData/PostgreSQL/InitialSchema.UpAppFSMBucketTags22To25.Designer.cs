#pragma warning disable IDE0079

#pragma warning disable IDE1006

#pragma warning disable CA1505
#pragma warning disable CA1861
#pragma warning disable CA2100

#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_6D(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags22",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    TagValue = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMBucketTags22", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags22_AppFSMBuckets22_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets22",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags23",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    TagValue = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMBucketTags23", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags23_AppFSMBuckets23_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets23",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags24",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    TagValue = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMBucketTags24", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags24_AppFSMBuckets24_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets24",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "AppFSMBucketTags25",
                columns: table => new
                {
                    Id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    BucketId = table.Column<long>(type: "bigint", nullable: false),
                    TagKey = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true),
                    TagValue = table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMBucketTags25", x => x.Id);
                    table.ForeignKey(
                        name: "FK_AppFSMBucketTags25_AppFSMBuckets25_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets25",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

        }
    }
}
