/*
 * Creates seven tables inside the InitialSchema migration: Areas, AuthTokens, four tables keyed by
 * a token's (AccountID, Token) pair, and a wide Records table. The four token tables reference
 * AuthTokens through its unique (AccountID, Token) constraint and cascade on delete, so removing a
 * token removes its permission row and all of its availability rows. CreateTable calls run in the
 * order written, so AuthTokens must be created before the tables that point at it. Areas and
 * Records have no foreign keys in this method and could be created in any position. Up_86 is
 * private, so it takes effect only when other code of this partial class calls it.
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
        private void Up_86(MigrationBuilder migrationBuilder)
        {
            // AreaID uses an identity-by-default column, so PostgreSQL numbers rows that omit it
            // but still accepts an explicit value. Name and Description are required, and the
            // varchar lengths cap them at 1024 and 4096 characters.
            migrationBuilder.CreateTable(
                name: "Areas",
                columns: table => new
                {
                    AreaID = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    AccountID = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: false),
                    Description = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: false),
                    CreationDate = table.Column<long>(type: "bigint", nullable: false),
                    ModificationDate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // A single-column primary key; AccountID is a plain bigint with no key or
                    // index, so several areas can belong to one account.
                    table.PrimaryKey("PK_Areas", x => x.AreaID);
                });

            // Dates here are bigint values, while LastUsedTime is a nullable timestamp with time
            // zone, so code that reads the table has to handle two time representations.
            migrationBuilder.CreateTable(
                name: "AuthTokens",
                columns: table => new
                {
                    Token = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: false),
                    AccountID = table.Column<long>(type: "bigint", nullable: false),
                    Description = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    CreationDate = table.Column<long>(type: "bigint", nullable: false),
                    ModificationDate = table.Column<long>(type: "bigint", nullable: false),
                    ExpirationDate = table.Column<long>(type: "bigint", nullable: false),
                    ValidForeverMarker = table.Column<bool>(type: "boolean", nullable: false),
                    IPv4 = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    IPv6 = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    LastUsedTime = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    UsageCount = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // Token alone is the primary key, so each token byte sequence exists once
                    // across all accounts. PostgreSQL bytea takes no length modifier, so the
                    // 16777216 max length is not enforced by the column itself.
                    table.PrimaryKey("PK_AuthTokens", x => x.Token);
                    // Because Token is already unique, the (AccountID, Token) pair is unique too.
                    // Declaring it as a constraint is what lets the child tables name both columns
                    // in a foreign key.
                    table.UniqueConstraint("AK_AuthTokens_AccountID_Token", x => new { x.AccountID, x.Token });
                });

            // Holds one permission row per token, keyed by the same pair as the AuthTokens
            // alternate key. Allow_ExtendAuthTokenLifetime is an integer while the other Allow_
            // columns are booleans.
            migrationBuilder.CreateTable(
                name: "tblAuthTokensAccountPermissions",
                columns: table => new
                {
                    AccountID = table.Column<long>(type: "bigint", nullable: false),
                    Token = table.Column<byte[]>(type: "bytea", nullable: false),
                    Allow_AccountAreaAssociation = table.Column<bool>(type: "boolean", nullable: false),
                    Allow_AccountAreaDisassociation = table.Column<bool>(type: "boolean", nullable: false),
                    Allow_AccountPermissionAssociation = table.Column<bool>(type: "boolean", nullable: false),
                    Allow_AccountPermissionDisassociation = table.Column<bool>(type: "boolean", nullable: false),
                    Allow_ExtendAuthTokenLifetime = table.Column<int>(type: "integer", nullable: false),
                    Allow_LimitedAuthTokenGeneration = table.Column<bool>(type: "boolean", nullable: false)
                },
                constraints: table =>
                {
                    // The composite primary key allows at most one permission row for each
                    // (AccountID, Token).
                    table.PrimaryKey("PK_tblAuthTokensAccountPermissions", x => new { x.AccountID, x.Token });
                    // The pair must match an existing AuthTokens row, so a permission row can't
                    // carry a token under a different account. Cascade deletes the row along with
                    // its token.
                    table.ForeignKey(
                        name: "FK_tblAuthTokensAccountPermissions_AuthTokens_AccountID_Token",
                        columns: x => new { x.AccountID, x.Token },
                        principalTable: "AuthTokens",
                        principalColumns: new[] { "AccountID", "Token" },
                        onDelete: ReferentialAction.Cascade);
                });

            // Lists the ApiGroupID values open to a token, one row per group.
            migrationBuilder.CreateTable(
                name: "tblAuthTokensAccountPermissionsAvailableApiGroups",
                columns: table => new
                {
                    AccountID = table.Column<long>(type: "bigint", nullable: false),
                    Token = table.Column<byte[]>(type: "bytea", nullable: false),
                    ApiGroupID = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The three-column key rejects a duplicate group for the same token. Since
                    // AccountID and Token lead the key, lookups by token can use its index.
                    table.PrimaryKey("PK_tblAuthTokensAccountPermissionsAvailableApiGroups", x => new { x.AccountID, x.Token, x.ApiGroupID });
                    // The constraint name ends in a tilde because it was cut to fit PostgreSQL's
                    // 63-character identifier limit. Changing it later requires using the
                    // shortened form exactly as written here.
                    table.ForeignKey(
                        name: "FK_tblAuthTokensAccountPermissionsAvailableApiGroups_AuthToken~",
                        columns: x => new { x.AccountID, x.Token },
                        principalTable: "AuthTokens",
                        principalColumns: new[] { "AccountID", "Token" },
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as the ApiGroups table, but for AreaID values.
            migrationBuilder.CreateTable(
                name: "AuthTokensAccountPermissionsAvailableAreas",
                columns: table => new
                {
                    AccountID = table.Column<long>(type: "bigint", nullable: false),
                    Token = table.Column<byte[]>(type: "bytea", nullable: false),
                    AreaID = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // Each (AccountID, Token, AreaID) triple appears once.
                    table.PrimaryKey("PK_AuthTokensAccountPermissionsAvailableAreas", x => new { x.AccountID, x.Token, x.AreaID });
                    // The only foreign key is the token pair. Deleting a token removes its area
                    // rows, and deleting an Areas row here triggers nothing.
                    table.ForeignKey(
                        name: "FK_AuthTokensAccountPermissionsAvailableAreas_AuthTokens_Accou~",
                        columns: x => new { x.AccountID, x.Token },
                        principalTable: "AuthTokens",
                        principalColumns: new[] { "AccountID", "Token" },
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape again, listing StatementCollectionID values for a token.
            migrationBuilder.CreateTable(
                name: "tblAuthTokensAccountPermissionsAvailableStatementCollections",
                columns: table => new
                {
                    AccountID = table.Column<long>(type: "bigint", nullable: false),
                    Token = table.Column<byte[]>(type: "bytea", nullable: false),
                    StatementCollectionID = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key name is cut with a tilde to stay within 63 characters. Any
                    // later rename or drop must use this exact name.
                    table.PrimaryKey("PK_tblAuthTokensAccountPermissionsAvailableStatement~", x => new { x.AccountID, x.Token, x.StatementCollectionID });
                    // Cascades from AuthTokens on the (AccountID, Token) pair, like the other
                    // three token tables.
                    table.ForeignKey(
                        name: "FK_tblAuthTokensAccountPermissionsAvailableStatementCollection~",
                        columns: x => new { x.AccountID, x.Token },
                        principalTable: "AuthTokens",
                        principalColumns: new[] { "AccountID", "Token" },
                        onDelete: ReferentialAction.Cascade);
                });

            // RecordID is a uuid with no value-generation annotation and no default, so every
            // insert must supply it. Most nullable columns here are strings, byte arrays, or the
            // two nullable bigints, Column26 and Column30. The int and other bigint columns are
            // non-null, so an insert that omits them fails unless the caller provides values.
            migrationBuilder.CreateTable(
                name: "Records",
                columns: table => new
                {
                    RecordID = table.Column<Guid>(type: "uuid", nullable: false),
                    AccountID = table.Column<long>(type: "bigint", nullable: false),
                    Column03 = table.Column<int>(type: "integer", nullable: false),
                    Column04 = table.Column<int>(type: "integer", nullable: false),
                    Column05 = table.Column<int>(type: "integer", nullable: false),
                    Column06 = table.Column<int>(type: "integer", nullable: false),
                    Column07 = table.Column<long>(type: "bigint", nullable: false),
                    Column08 = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    Column09 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    Column10 = table.Column<int>(type: "integer", nullable: false),
                    Column11 = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    Column12 = table.Column<long>(type: "bigint", nullable: false),
                    Column13 = table.Column<int>(type: "integer", nullable: false),
                    Column14 = table.Column<int>(type: "integer", nullable: false),
                    Column15 = table.Column<int>(type: "integer", nullable: false),
                    Column16 = table.Column<int>(type: "integer", nullable: false),
                    Column17 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    Column18 = table.Column<int>(type: "integer", nullable: false),
                    Column19 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    Column20 = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    Column21 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    Column22 = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    Column23 = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    Column24 = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    Column25 = table.Column<long>(type: "bigint", nullable: false),
                    Column26 = table.Column<long>(type: "bigint", nullable: true),
                    Column27 = table.Column<long>(type: "bigint", nullable: false),
                    Column28 = table.Column<long>(type: "bigint", nullable: false),
                    Column29 = table.Column<long>(type: "bigint", nullable: false),
                    Column30 = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is RecordID alone. AccountID has no key, index or foreign
                    // key in this method, so queries filtered by account read the table without an
                    // index.
                    table.PrimaryKey("PK_Records", x => x.RecordID);
                });
        }
    }
}
