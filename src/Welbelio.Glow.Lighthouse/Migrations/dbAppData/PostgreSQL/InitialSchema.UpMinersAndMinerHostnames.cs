/*
 * Adds two PostgreSQL tables, Miners and MinerHostnames, as one step of the InitialSchema
 * migration's upgrade, using the EF Core MigrationBuilder passed in. Up_261 is private, so it runs
 * only when another member of the partial InitialSchema class calls it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <summary>
        /// Each CreateTable call only queues an operation on migrationBuilder. Nothing reaches the
        /// database until EF Core runs the migration's collected operations.
        /// </summary>
        private void Up_261(MigrationBuilder migrationBuilder)
        {
            // The non-nullable columns have no defaults, so every insert must supply them; this
            // includes OwnerUserId, Status and the two bigint time fields. The identity annotation
            // lets PostgreSQL fill MinerId when an insert leaves it out, but it still accepts an
            // explicit value. The bytea type string carries no size, so the 16777216 maxLength
            // lives only in EF Core's model. The 262144 text limits are enforced by character
            // varying.
            migrationBuilder.CreateTable(
                        name: "Miners",
                        columns: table => new
                        {
                            MinerId = table.Column<long>(type: "bigint", nullable: false)
                                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                            ShortUniqueRef = table.Column<Guid>(type: "uuid", nullable: false),
                            OwnerUserId = table.Column<int>(type: "integer", nullable: false),
                            StewardUserId = table.Column<int>(type: "integer", nullable: false),
                            Relayable = table.Column<bool>(type: "boolean", nullable: false),
                            SListenPort = table.Column<int>(type: "integer", nullable: false),
                            SListenRangeTop = table.Column<int>(type: "integer", nullable: false),
                            SListenAddress = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                            SCertificateHash = table.Column<int>(type: "integer", nullable: false),
                            TestContextName = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                            FiberName = table.Column<int>(type: "integer", nullable: false),
                            Description = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                            LocationDescription = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                            SCertificate = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                            SCertificateFile = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                            Status = table.Column<int>(type: "integer", nullable: false),
                            MinerCreatedAt = table.Column<long>(type: "bigint", nullable: false),
                            MinerUpdatedAt = table.Column<long>(type: "bigint", nullable: false),
                        }
                    );

            // MinersMinerId has the same bigint type as Miners.MinerId, so it can hold any value
            // of that column. MinerHostnameId is generated by identity-by-default in the same way.
            migrationBuilder.CreateTable(
                        name: "MinerHostnames",
                        columns: table => new
                        {
                            MinerHostnameId = table.Column<long>(type: "bigint", nullable: false)
                                .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                            MinersMinerId = table.Column<long>(type: "bigint", nullable: false),
                        }
                    );
        }
    }
}
