using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        /// <summary>
        /// EF Core records this migration under the ID in the Migration attribute. Renaming that ID
        /// makes it look unapplied, so EF will run Up again against a schema that already has the
        /// table.
        /// </summary>
        private void Up_53(MigrationBuilder migrationBuilder)
        {
            // GUIDs are stored as 36-character text, so the ASCII case-insensitive collation
            // compares upper- and lower-case hex forms as equal. No column has a default, so every
            // row must supply each non-nullable numeric column. The utf8mb4 character set can use
            // up to four bytes per character, so varchar(1024) may hold up to 4096 bytes. The
            // maxLength values are checked by the model, not by MySQL. The statement fails if
            // t_server_application already exists in the target database.
            migrationBuilder.CreateTable(
                name: "t_server_application",
                columns: table => new
                {
                    cApplicationGUID = table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    cApplicationID = table.Column<long>(type: "bigint", nullable: false),
                    iDatabaseLimit = table.Column<int>(type: "int", nullable: false),
                    iDatabaseCount = table.Column<int>(type: "int", nullable: false),
                    iFileStorageLimit = table.Column<int>(type: "int", nullable: false),
                    iFileStorageCount = table.Column<int>(type: "int", nullable: false),
                    lStorageLimit = table.Column<long>(type: "bigint", nullable: false),
                    szDescription = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    cRootCertificate = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    szSecretClientKey = table.Column<int>(type: "int", nullable: false),
                    cSecretServerKey = table.Column<byte[]>(type: "longblob", maxLength: 16777216, nullable: true),
                    cClientGUID = table.Column<long>(type: "bigint", nullable: false),
                    szEncryptionCipher = table.Column<int>(type: "int", nullable: false),
                    szDatabaseEncryptionKey = table.Column<int>(type: "int", nullable: false),
                    szDatabaseHashingKey = table.Column<int>(type: "int", nullable: false),
                    szFileStorageKey = table.Column<int>(type: "int", nullable: false),
                    szCertificate = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    szName = table.Column<int>(type: "int", nullable: false),
                    szSchemaTag = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    szShardTag = table.Column<string>(type: "longtext", maxLength: 262144, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    szSecretServerKey = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    szSecretApplicationKey = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    szSecretClientApplicationKey = table.Column<string>(type: "varchar(1024)", maxLength: 1024, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    szRemoteAddress = table.Column<string>(type: "varchar(256)", maxLength: 256, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"),
                    szVFSharpStoragePageTableKey = table.Column<long>(type: "bigint", nullable: false),
                    cVFSharpStorageInstanceID_Mask = table.Column<long>(type: "bigint", nullable: true),
                    mStorageInstanceID_PartitionID = table.Column<long>(type: "bigint", nullable: false),
                    mStorageInstanceID_PartitionSize = table.Column<long>(type: "bigint", nullable: false),
                    mStorageInstanceID_PageSize = table.Column<long>(type: "bigint", nullable: false),
                    mStorageInstanceID_MaxPages = table.Column<long>(type: "bigint", nullable: true)
                });
        }
    }
}
