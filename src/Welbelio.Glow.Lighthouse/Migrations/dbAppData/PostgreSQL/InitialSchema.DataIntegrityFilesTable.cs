/*
 * Creates the PostgreSQL table DataIntegrityFiles and provides the matching step that removes it,
 * as part of the partial InitialSchema migration class. Up_203 defines the columns and primary
 * key. Down_203 reverses it by dropping the whole table, so any stored rows are lost on rollback.
 * Both steps record their operations on the MigrationBuilder they are given.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// The column types are PostgreSQL types: uuid, bigint[], and timestamp with time zone.
        /// Strings, the iFileTags array, and the long? and DateTime? columns accept NULL. Every
        /// other column requires a value on insert.
        /// </summary>
        private void Up_203(MigrationBuilder migrationBuilder)
        {
            {
                // The database enforces the varchar lengths. FileTag and FileTitle hold at most 32
                // characters, iImageVersionString 256, FileDescription 2048, and FileHash 4096.
                migrationBuilder.CreateTable(
                    name: "DataIntegrityFiles",
                    columns: table => new
                    {
                        ID = table.Column<Guid>(type: "uuid", nullable: false),
                        FileSize = table.Column<long>(type: "bigint", nullable: false),
                        FileUploadAppOrder = table.Column<int>(type: "integer", nullable: false),
                        LastMaintainer = table.Column<int>(type: "integer", nullable: false),
                        FilePermission = table.Column<int>(type: "integer", nullable: false),
                        FileHash = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                        iFinalSizeInBytes = table.Column<long>(type: "bigint", nullable: false),
                        FileTag = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                        FileTitle = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                        FileDescription = table.Column<string>(type: "character varying(2048)", maxLength: 2048, nullable: true),
                        FileMetaData = table.Column<int>(type: "integer", nullable: false),
                        iTags = table.Column<long>(type: "bigint", nullable: true),
                        iRunTags = table.Column<long>(type: "bigint", nullable: true),
                        iFileTags = table.Column<long[]>(type: "bigint[]", nullable: true),
                        iImageHardware = table.Column<bool>(type: "boolean", nullable: false),
                        iImageHardwareCTS = table.Column<bool>(type: "boolean", nullable: false),
                        iImageCalibDirSizeMB = table.Column<long>(type: "bigint", nullable: false),
                        iImageVersionString = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                        iImageBuildId = table.Column<long>(type: "bigint", nullable: false),
                        iImageCompleteness = table.Column<long>(type: "bigint", nullable: true),
                        iImageCorrectness = table.Column<long>(type: "bigint", nullable: false),
                        iImageStability = table.Column<long>(type: "bigint", nullable: false),
                        iImageMaintainability = table.Column<long>(type: "bigint", nullable: false),
                        FileCreationTimestamp = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                    },
                    constraints: table =>
                    {
                        // ID is the only key column, and no other indexes or foreign keys are
                        // declared here. The explicit constraint name PK_DataIntegrityFiles lets
                        // later migrations refer to the key by that name.
                        table.PrimaryKey("PK_DataIntegrityFiles", x => x.ID);
                    });
            }
        }

        /// <summary>
        /// Down_203 undoes Up_203 on the same database.
        /// </summary>
        private void Down_203(MigrationBuilder migrationBuilder)
        {
            {
                // Dropping the table also removes its primary key constraint together with all
                // rows.
                migrationBuilder.DropTable(
                    name: "DataIntegrityFiles");
            }
        }
    }
}
