/*
 * Defines, for the PostgreSQL initial-schema migration, the step that creates the Certificate
 * table: its columns, their store types, length limits and nullability, and a primary key on UUID.
 * The step sits in a private method of the partial InitialSchema class, so it takes effect only
 * when other code of that migration calls it with its MigrationBuilder.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_82(MigrationBuilder migrationBuilder)
        {
            // String columns use character varying(n), so PostgreSQL itself rejects longer values;
            // for example, a 33-character CertificateToken fails against varchar(32). The two
            // bytea columns carry no length modifier in their store type, so their maxLength of
            // 16777216 (16 × 1024 × 1024 bytes) exists only in the EF model, not in the database.
            // Non-nullable columns get no default values here, so every insert must supply them.
            migrationBuilder.CreateTable(
                name: "Certificate",
                columns: table => new
                {
                    UUID = table.Column<Guid>(type: "uuid", nullable: false),
                    ApplicationID = table.Column<long>(type: "bigint", nullable: false),
                    ChallengeVerificationMethod = table.Column<int>(type: "integer", nullable: false),
                    CertificatePublicKeyID = table.Column<int>(type: "integer", nullable: false),
                    CertificatePrivateKeyID = table.Column<int>(type: "integer", nullable: false),
                    StatusID = table.Column<int>(type: "integer", nullable: false),
                    OwnerID = table.Column<long>(type: "bigint", nullable: false),
                    DomainName = table.Column<string>(type: "character varying(4096)", maxLength: 4096, nullable: true),
                    PublicKey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    ChallengeVerificationMethodID = table.Column<int>(type: "integer", nullable: false),
                    PrivateKey = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    OwnerUserID = table.Column<long>(type: "bigint", nullable: false),
                    OwnerPeerID = table.Column<int>(type: "integer", nullable: false),
                    OwnerPeerIDOverride = table.Column<int>(type: "integer", nullable: false),
                    SupportKGetInstructionsID = table.Column<int>(type: "integer", nullable: false),
                    SupportKGetInstructionsIDOverride = table.Column<int>(type: "integer", nullable: false),
                    ChallengeKeyAuthorization = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    SupportKGetInstructionScraps = table.Column<int>(type: "integer", nullable: false),
                    ChallengeToken = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    CertificateKeyAuthorization = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    CertificateToken = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    CertificateKeysRequestID = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    CertificateOrder = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    ChallengeURL = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    OwnerInternalPeerID = table.Column<long>(type: "bigint", nullable: false),
                    ApplicationID1 = table.Column<long>(type: "bigint", nullable: true),
                    PlatformID = table.Column<long>(type: "bigint", nullable: false),
                    OwnerProbeID = table.Column<long>(type: "bigint", nullable: false),
                    OwnerSensorID = table.Column<long>(type: "bigint", nullable: false),
                    OwnerActuatorID = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // UUID is the only key column and gets no default value, so the application
                    // must provide each row's Guid, and a repeated value breaks the key's
                    // uniqueness. This step declares no foreign keys or indexes, so it does not
                    // check the ID columns against other tables.
                    table.PrimaryKey("PK_Certificate", x => x.UUID);
                });
        }
    }
}
