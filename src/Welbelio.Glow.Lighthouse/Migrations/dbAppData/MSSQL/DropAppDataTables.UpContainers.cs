/*
 * Creates the Containers table on SQL Server as one step of the DropAppDataTables migration,
 * through the MigrationBuilder passed in by the caller. Up_101 adds a single CreateTable operation
 * that lists every column with an explicit store type and nullability, sets ID as the primary key
 * and attaches a table description. Nothing runs against the database here: the operation is only
 * queued on the builder, and Entity Framework Core turns it into SQL when the migration is
 * applied.
 */
#nullable disable

using System;
using dbAppDataSchemaContext_MSSQL = Welbelio.Glow.Lighthouse.AppDataDatabase.dbAppDataSchemaContext_MSSQL;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_101(MigrationBuilder migrationBuilder)
        {
            // Each column names its store type, and that text is used as written in the DDL. So
            // the nvarchar(max) and varbinary(max) columns have no length limit in the database,
            // even though maxLength says 4096, 262144 or 16777216. Only the nvarchar(32),
            // nvarchar(256) and nvarchar(1024) columns enforce a length. Value-type columns reject
            // NULL except timeCreated and TNCPayloadMessageLequenceCode, while all string and
            // byte-array columns accept it.
            migrationBuilder.CreateTable(
                name: "Containers",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    UserID = table.Column<long>(type: "bigint", nullable: false),
                    xCoord = table.Column<int>(type: "int", nullable: false),
                    yCoord = table.Column<int>(type: "int", nullable: false),
                    zCoord = table.Column<int>(type: "int", nullable: false),
                    type = table.Column<int>(type: "int", nullable: false),
                    cid = table.Column<long>(type: "bigint", nullable: false),
                    hologramRequestToDiscoverAvailableClusterMemberIPAddresses = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    keySetBase64Serialized = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    roundRobinWorkload = table.Column<int>(type: "int", nullable: false),
                    memberKeyAgreementBase64Serialized = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    keysCreationTimestamp = table.Column<long>(type: "bigint", nullable: false),
                    dailyRequestCount = table.Column<int>(type: "int", nullable: false),
                    dailyIntake = table.Column<int>(type: "int", nullable: false),
                    weeklyRequestCount = table.Column<int>(type: "int", nullable: false),
                    weeklyIntake = table.Column<int>(type: "int", nullable: false),
                    name = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    health = table.Column<int>(type: "int", nullable: false),
                    readRequirement = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    writeRequirement = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    joinCode = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    linkCode = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    accessKey = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    accessCode = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    timesUsed = table.Column<long>(type: "bigint", nullable: false),
                    timeCreated = table.Column<long>(type: "bigint", nullable: true),
                    lastUsed = table.Column<long>(type: "bigint", nullable: false),
                    lastDataTransferDateTicks = table.Column<long>(type: "bigint", nullable: false),
                    lastOnlineTime = table.Column<long>(type: "bigint", nullable: false),
                    TNCPayloadMessageLequenceCode = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The key covers only the Guid ID, so inserting a second row with an existing
                    // ID fails with a key violation. On SQL Server the PK_Containers constraint is
                    // clustered unless stated otherwise. The comment argument below is stored as
                    // the table's description.
                    table.PrimaryKey("PK_Containers", x => x.ID);
                },
                comment: "The mesh containers of the glow framework");
        }
    }
}
