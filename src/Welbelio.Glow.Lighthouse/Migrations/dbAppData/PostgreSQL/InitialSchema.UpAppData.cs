/*
 * Builds the PostgreSQL AppData table as one private step of the InitialSchema migration's upgrade
 * path. It makes a single CreateTable call that declares the columns and then the primary key. The
 * text and byte-array columns may be NULL, while the numeric and boolean columns reject NULL.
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
        private void Up_195(MigrationBuilder migrationBuilder)
        {
            // AppDataID uses identity-by-default, so PostgreSQL generates a value when an insert
            // omits the column but still accepts an explicit one. The text limits become
            // varchar(32), varchar(1024) and varchar(262144), so longer strings fail on insert.
            // The bytea columns carry a maxLength of 16777216 only as model metadata, because the
            // type is spelled as plain bytea with no length.
            migrationBuilder.CreateTable(
                name: "AppData",
                columns: table => new
                {
                    AppDataID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    ApplicationUUID = table.Column<Guid>(type: "uuid", nullable: false),
                    ApplicationSettingsVersion = table.Column<int>(type: "integer", nullable: false),
                    AlertsVersion = table.Column<int>(type: "integer", nullable: false),
                    PreventAutoScale = table.Column<bool>(type: "boolean", nullable: false),
                    MinInstances = table.Column<int>(type: "integer", nullable: false),
                    MaxInstances = table.Column<int>(type: "integer", nullable: false),
                    DeploymentPackageName = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: true),
                    DeploymentPackageVersion = table.Column<int>(type: "integer", nullable: false),
                    PackagesActiveStatus = table.Column<string>(type: "character varying(1024)", maxLength: 1024, nullable: true),
                    PackagesAcknowledgedStatus = table.Column<int>(type: "integer", nullable: false),
                    PackagesErrorFeedback = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    PackagesCompletedSuccessfully = table.Column<string>(type: "character varying(262144)", maxLength: 262144, nullable: true),
                    Raw_Configuration = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    Raw_Configuration_Password_Hash = table.Column<byte[]>(type: "bytea", maxLength: 16777216, nullable: true),
                    ApplicationLogLevel = table.Column<int>(type: "integer", nullable: false),
                    DataRetentionQueue = table.Column<long>(type: "bigint", nullable: false),
                    TotalDataRequests = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // Names the key AppData_PK on AppDataID. An explicit ID that repeats an
                    // existing row, including one the identity sequence already handed out,
                    // violates this key.
                    table.PrimaryKey("AppData_PK", x => x.AppDataID);
                });
        }
    }
}
