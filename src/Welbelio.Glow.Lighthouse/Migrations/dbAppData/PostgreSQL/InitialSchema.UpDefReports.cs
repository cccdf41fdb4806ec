/*
 * Part of the InitialSchema EF Core migration for the PostgreSQL application-data database; it
 * creates the defReports table through the private step Up_99. The step only queues a create-table
 * operation on the MigrationBuilder it receives, with each column's PostgreSQL type written out,
 * and a composite primary key on Uuid and VersionId. It adds no indexes or foreign keys beyond
 * that key.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using dbSchema = Welbelio.Glow.Lighthouse.AppDataDatabase.dbAppDataSchemaContext_PostgreSQL;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// Records operations on the supplied builder rather than running SQL itself, so the table
        /// exists only once the migration is applied.
        /// </summary>
        private void Up_99(MigrationBuilder migrationBuilder)
        {
            // Each column states its store type, so the generated SQL uses exactly these types.
            // Value columns are NOT NULL, except _createdTimestampUtc and usersHits. All string
            // and byte-array columns accept NULL. A varchar(n) limit is enforced by PostgreSQL, so
            // a 33-character userEmail is rejected. The bytea type string carries no length, so
            // maxLength 16777216 does not appear in the column type.
            migrationBuilder.CreateTable(
                name: "defReports",
                columns: table => new
                {
                    Uuid = table.Column<Guid>(type: "uuid", nullable: false),
                    VersionId = table.Column<long>(type: "bigint", nullable: false),
                    forWorkspace = table.Column<int>(type: "integer", nullable: false),
                    forVersion = table.Column<int>(type: "integer", nullable: false),
                    forCluster = table.Column<int>(type: "integer", nullable: false),
                    revision = table.Column<int>(type: "integer", nullable: false),
                    LastApiAccess = table.Column<long>(type: "bigint", nullable: false),
                    apiKey = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    apiKeyPassword = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    flags = table.Column<int>(type: "integer", nullable: false),
                    encryptedData = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    totalHits = table.Column<long>(type: "bigint", nullable: false),
                    dataType = table.Column<int>(type: "integer", nullable: false),
                    fileType = table.Column<int>(type: "integer", nullable: false),
                    apiHits = table.Column<int>(type: "integer", nullable: false),
                    configurationsWriting = table.Column<int>(type: "integer", nullable: false),
                    friendlyName = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    configurationsReading = table.Column<int>(type: "integer", nullable: false),
                    secretCertificate = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    secretPrivateKey = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    userName = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    userEmail = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    userNickname = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    workspaceName = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    _createdTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    _createdTimestampUtc = table.Column<long>(type: "bigint", nullable: true),
                    _expirationTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    _modifiedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    _modifiedTimestampUtc = table.Column<long>(type: "bigint", nullable: false),
                    usersHits = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // Composite key: rows (u, 1) and (u, 2) can coexist for the same Uuid u, but a
                    // second (u, 1) violates PK_defReports. PostgreSQL backs the key with a unique
                    // index.
                    table.PrimaryKey("PK_defReports", x => new { x.Uuid, x.VersionId });
                });
        }
    }
}
