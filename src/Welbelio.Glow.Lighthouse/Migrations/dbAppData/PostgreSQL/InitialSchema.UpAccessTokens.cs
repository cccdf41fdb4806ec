/*
 * Creates the PostgreSQL AccessTokens table as one step of the InitialSchema migration's upgrade
 * path. Up_172 is private, so it runs only when another member of the InitialSchema partial class
 * calls it, passing that class's MigrationBuilder. The table carries token identity, owning user,
 * device template, scope, lifetime, encrypted payload fields and links to vault and
 * filter-expression rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_172(MigrationBuilder migrationBuilder)
        {
            // AccessTokenID uses identity-by-default, so PostgreSQL assigns a value when an insert
            // omits it but still accepts an explicit one. AT_IssuedAtUTC is text of at most 32
            // characters, not a timestamp, so the database neither checks nor orders it as a date.
            // The ID-like integer and bigint columns are plain values with no foreign-key
            // constraints.
            migrationBuilder.CreateTable(
                name: "AccessTokens",
                columns: table => new
                {
                    AccessTokenID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    AccessTokenUUID = table.Column<Guid>(type: "uuid", nullable: false),
                    AT_UserID = table.Column<int>(type: "integer", nullable: false),
                    AT_DeviceTemplateID = table.Column<int>(type: "integer", nullable: false),
                    IsRefreshToken = table.Column<bool>(type: "boolean", nullable: false),
                    ParentRefreshTokenID = table.Column<int>(type: "integer", nullable: false),
                    AT_ScopeID = table.Column<int>(type: "integer", nullable: false),
                    AT_IssuedAtUTC = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    AT_ExpireAfterSeconds = table.Column<int>(type: "integer", nullable: false),
                    AT_RemoteAddr = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    AT_Flags = table.Column<int>(type: "integer", nullable: false),
                    AT_Claims = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    AT_Metadata = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    AT_CryptoID = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    AT_AESKeyIV = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    AT_Revision = table.Column<int>(type: "integer", nullable: false),
                    LinkedVaultID = table.Column<long>(type: "bigint", nullable: false),
                    LinkedFilterExpressionID = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The only constraint is the primary key on AccessTokenID, so AccessTokenUUID
                    // gets no uniqueness check or index from this table definition.
                    table.PrimaryKey("PK_AccessTokens", x => x.AccessTokenID);
                });
        }
    }
}
