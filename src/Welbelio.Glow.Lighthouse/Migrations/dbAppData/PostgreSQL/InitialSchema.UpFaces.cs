/*
 * Adds the Faces table to the database as one step of the InitialSchema migration's upgrade path.
 * Up_227 is private, so it runs only when another member of the same partial InitialSchema class
 * calls it with that migration's builder.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_227(MigrationBuilder migrationBuilder)
        {
            // The id column is a PostgreSQL identity-by-default column, so the database generates
            // a value unless an insert supplies one. Only name, preParseScript and the four
            // inputTestData columns accept null; every integer, bigint, boolean and uuid column is
            // required. The character varying columns enforce their caps in the database, for
            // example 262144 characters for the test-data strings. The bytea columns have no
            // length modifier in PostgreSQL, so their 16777216-byte maxLength is recorded only in
            // the model and is not enforced by the column type.
            migrationBuilder.CreateTable(
                name: "Faces",
                columns: table => new
                {
                    id = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    uuid = table.Column<Guid>(type: "uuid", nullable: false),
                    inputSource = table.Column<int>(type: "integer", nullable: false),
                    outputSource = table.Column<int>(type: "integer", nullable: false),
                    enabled = table.Column<bool>(type: "boolean", nullable: false),
                    preserveHosts = table.Column<int>(type: "integer", nullable: false),
                    preserveService = table.Column<int>(type: "integer", nullable: false),
                    name = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    owner = table.Column<int>(type: "integer", nullable: false),
                    preParseScript = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    preParseScriptLanguage = table.Column<int>(type: "integer", nullable: false),
                    inputTestDataString = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    inputTestDataRecord = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    inputTestDataObject = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    inputTestDataHaptic = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    quotaInput = table.Column<int>(type: "integer", nullable: false),
                    storageInputProcessed = table.Column<long>(type: "bigint", nullable: false),
                    storageOutputProcessed = table.Column<long>(type: "bigint", nullable: false)
                });
        }
    }
}
