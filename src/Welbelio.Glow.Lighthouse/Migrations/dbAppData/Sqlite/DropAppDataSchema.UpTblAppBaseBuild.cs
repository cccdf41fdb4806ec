/*
 * Creates the SQLite table tbl_app_base_build with its columns and primary key, as one private
 * step inside the partial DropAppDataSchema migration class.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <summary>
        /// Only creates the table; it defines no indexes and no foreign keys, so uploaded_by is not
        /// tied to another table at the database level.
        /// </summary>
        private void Up_135(MigrationBuilder migrationBuilder)
        {
            // Guid and DateTime values are stored as TEXT, while bool, int and long values are
            // stored as INTEGER. SQLite does not enforce the declared maxLength values on TEXT
            // columns. Only version_tag, version_signature, both hash columns, size_streaming,
            // size_unpacked, file_location, comment, uploaded_by and upload_date accept NULL.
            // Every other column is NOT NULL, so each insert must supply it.
            migrationBuilder.CreateTable(
                name: "tbl_app_base_build",
                columns: table => new
                {
                    uuid = table.Column<Guid>(type: "TEXT", nullable: false),
                    file_size = table.Column<long>(type: "INTEGER", nullable: false),
                    version_major = table.Column<int>(type: "INTEGER", nullable: false),
                    version_minor = table.Column<int>(type: "INTEGER", nullable: false),
                    version_patch = table.Column<int>(type: "INTEGER", nullable: false),
                    version_tag = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    version_timestamp = table.Column<long>(type: "INTEGER", nullable: false),
                    version_signature = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    hash_md5 = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    hash_sha2 = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    size_files = table.Column<int>(type: "INTEGER", nullable: false),
                    size_streaming = table.Column<long>(type: "INTEGER", nullable: true),
                    size_unpacked = table.Column<long>(type: "INTEGER", nullable: true),
                    file_location = table.Column<string>(type: "TEXT", nullable: true),
                    debug = table.Column<bool>(type: "INTEGER", nullable: false),
                    is_active = table.Column<bool>(type: "INTEGER", nullable: false),
                    storage_type = table.Column<long>(type: "INTEGER", nullable: false),
                    comment = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    platform = table.Column<long>(type: "INTEGER", nullable: false),
                    uploaded_by = table.Column<long>(type: "INTEGER", nullable: true),
                    architecture = table.Column<long>(type: "INTEGER", nullable: false),
                    flags = table.Column<long>(type: "INTEGER", nullable: false),
                    download_count = table.Column<long>(type: "INTEGER", nullable: false),
                    upload_date = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the uuid column alone, under the constraint name
                    // PK_tbl_app_base_build, so each stored Guid value must be unique.
                    table.PrimaryKey("PK_tbl_app_base_build", x => x.uuid);
                });
        }
    }
}
