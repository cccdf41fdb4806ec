/*
 * Creates the PostgreSQL tables "cluster" and "environment" as one private step of the partial
 * InitialSchema migration. Neither table references the other, so their creation order is not
 * constrained by keys. Primary keys are bigint identity columns generated by default, so inserts
 * may still supply explicit ids.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_162(MigrationBuilder migrationBuilder)
        {
            // The character varying lengths here are enforced by PostgreSQL; a longer value fails
            // the insert or update. The bytea columns carry a maxLength in the model only, since
            // bytea takes no length modifier and the column is created as plain bytea. Several
            // integer and bigint columns are NOT NULL with no default, so each insert must supply
            // them.
            migrationBuilder.CreateTable(
                name: "cluster",
                columns: table => new
                {
                    clusterid = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    seriouserror = table.Column<Guid>(type: "uuid", nullable: false),
                    statusid = table.Column<int>(type: "integer", nullable: false),
                    progress = table.Column<int>(type: "integer", nullable: false),
                    suspended = table.Column<bool>(type: "boolean", nullable: false),
                    srvconnect = table.Column<int>(type: "integer", nullable: false),
                    req = table.Column<int>(type: "integer", nullable: false),
                    identitytoken = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    jwtsalttime = table.Column<int>(type: "integer", nullable: false),
                    jwtsalt = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    credentialsalttime = table.Column<int>(type: "integer", nullable: false),
                    authpage_z = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    authpage_cert = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    cliconf_data = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    cfg_data = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    svcframeworkid = table.Column<int>(type: "integer", nullable: false),
                    cfgfilesize = table.Column<long>(type: "bigint", nullable: false),
                    cfgfiledate = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_cluster", x => x.clusterid);
                    // The alternate key on the nullable identitytoken lets foreign keys target it.
                    // PostgreSQL treats NULLs as distinct in a unique constraint, so many rows may
                    // have a NULL token, but two non-null tokens may not be equal.
                    table.UniqueConstraint("AK_cluster_identitytoken", x => x.identitytoken);
                });

            // Creation and last-update times are stored as bigint tick counts rather than
            // timestamp columns, so the database applies no time-zone or date handling to them.
            migrationBuilder.CreateTable(
                name: "environment",
                columns: table => new
                {
                    environmentid = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    environmentname = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    environmentcode = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    environmentdesc = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    environmentpathargs = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    creationtimestampticks = table.Column<long>(type: "bigint", nullable: false),
                    lastupdatedtimestampticks = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Only the id is keyed, so the database allows duplicate environmentname or
                    // environmentcode values.
                    table.PrimaryKey("PK_environment", x => x.environmentid);
                });
        }
    }
}
