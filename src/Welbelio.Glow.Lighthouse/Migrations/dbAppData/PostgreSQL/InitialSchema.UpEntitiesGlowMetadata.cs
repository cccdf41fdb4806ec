/*
 * Adds the PostgreSQL table entitiesGlowMetadata as one step of the partial InitialSchema
 * migration: Up_90 puts a single CreateTable operation on the migration builder it is given.
 * Columns that share a prefix such as timezone_ or position_ hold related values side by side in
 * the same row.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_90(MigrationBuilder migrationBuilder)
        {
            // Each non-nullable column is declared without a default, so every insert must supply
            // it. The character varying lengths are enforced by PostgreSQL, so a longer string
            // fails the insert. The bytea columns carry no length in their SQL type, so their
            // 16777216 limit is model metadata only. Of the reference-style columns,
            // thumbnailImage_ID and opInfoMetadata_ID may be null, while largeImage_ID, address_ID
            // and tech_ID must hold a value; this operation declares no foreign keys for any of
            // them.
            migrationBuilder.CreateTable(
                name: "entitiesGlowMetadata",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uuid", nullable: false),
                    insertedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    type = table.Column<int>(type: "integer", nullable: false),
                    state = table.Column<int>(type: "integer", nullable: false),
                    flags = table.Column<int>(type: "integer", nullable: false),
                    revision = table.Column<int>(type: "integer", nullable: false),
                    lastChangedTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    comment = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    image = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    timezone_metadataVersion = table.Column<int>(type: "integer", nullable: false),
                    timezone_tzData = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    timezone_utcOffsetInMinutes = table.Column<long>(type: "bigint", nullable: false),
                    position_roll = table.Column<int>(type: "integer", nullable: false),
                    position_pitch = table.Column<int>(type: "integer", nullable: false),
                    position_yaw = table.Column<int>(type: "integer", nullable: false),
                    position_rotation = table.Column<int>(type: "integer", nullable: false),
                    displayName = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    stateCount = table.Column<int>(type: "integer", nullable: false),
                    untranslatedDescription = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    description = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    externalID = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    customID = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    location = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    source = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    languageIndex = table.Column<long>(type: "bigint", nullable: false),
                    thumbnailImage_ID = table.Column<long>(type: "bigint", nullable: true),
                    largeImage_ID = table.Column<long>(type: "bigint", nullable: false),
                    address_ID = table.Column<long>(type: "bigint", nullable: false),
                    tech_ID = table.Column<long>(type: "bigint", nullable: false),
                    opInfoMetadata_ID = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The uuid ID is the only key or constraint this step creates. PostgreSQL
                    // backs it with a unique index, so inserting a duplicate or null ID fails.
                    table.PrimaryKey("PK_entitiesGlowMetadata", x => x.ID);
                });
        }
    }
}
