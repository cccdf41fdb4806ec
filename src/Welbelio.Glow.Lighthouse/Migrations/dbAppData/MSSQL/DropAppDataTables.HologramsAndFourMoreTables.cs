/*
 * Defines two helpers on the DropAppDataTables migration that build and tear down a group of five
 * SQL Server tables. Up_242 creates Holograms first, then ExternalServers and three child tables
 * whose HologramID foreign keys point at the alternate key on Holograms; Down_242 drops the
 * children before Holograms. The two methods mirror each other, so a table or constraint added to
 * one must be matched in the other. Both only queue operations on the MigrationBuilder they
 * receive, and nothing reaches the database until the migration is applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_242(MigrationBuilder migrationBuilder)
        {
            // Holograms must be created first, because the three child tables below declare
            // foreign keys against its HologramID column, and SQL Server rejects a foreign key
            // whose principal column has no primary or unique key yet.
            migrationBuilder.CreateTable(
                name: "Holograms",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    HologramID = table.Column<long>(type: "bigint", nullable: false),
                    ApplicationHologramID = table.Column<int>(type: "int", nullable: false),
                    ApplicationPhotonID = table.Column<int>(type: "int", nullable: false),
                    ApplicationHoloGraphLogicalLayerID = table.Column<int>(type: "int", nullable: false),
                    PhotonName = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    OriginHologramID = table.Column<long>(type: "bigint", nullable: false),
                    NodeID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    TopologyID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    SDKPhotonName = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    SDKPhotonVersionElementIndex = table.Column<int>(type: "int", nullable: false),
                    WebSocketSessionID = table.Column<long>(type: "bigint", nullable: true),
                    WebSocketReconnectionToken = table.Column<long>(type: "bigint", nullable: true),
                    ConnectionAccepted = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsAuthenticated = table.Column<bool>(type: "bit", nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    UserID = table.Column<long>(type: "bigint", nullable: false),
                    UserName = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    TagID = table.Column<long>(type: "bigint", nullable: false),
                    RefreshTokenID = table.Column<long>(type: "bigint", nullable: true),
                    AccessTokenID = table.Column<long>(type: "bigint", nullable: false),
                    AccessCode = table.Column<long>(type: "bigint", nullable: false),
                    ConnectedAt = table.Column<long>(type: "bigint", nullable: false),
                    TemporaryConnected = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the Guid ID; the bigint HologramID is an alternate key, and it is the
                    // column each child table's foreign key names as its principal.
                    table.PrimaryKey("PK_Holograms", x => x.ID);
                    // Without this unique constraint the child foreign keys could not name
                    // HologramID as their principal; it also means inserting two holograms with
                    // the same HologramID fails even when their Guid IDs differ.
                    table.UniqueConstraint("AK_Holograms_HologramID", x => x.HologramID);
                });

            // ExternalServers has a HologramID column but no foreign key, so its values are not
            // checked against Holograms and its rows remain when a hologram is deleted. All ten
            // columns are non-nullable, so every insert must supply each one.
            migrationBuilder.CreateTable(
                name: "ExternalServers",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Designation = table.Column<string>(type: "nvarchar(256)", nullable: false),
                    HologramID = table.Column<long>(type: "bigint", nullable: false),
                    PermissionLevel = table.Column<int>(type: "int", nullable: false),
                    APIKey1 = table.Column<string>(type: "nvarchar(256)", nullable: false),
                    APIKey2 = table.Column<string>(type: "nvarchar(256)", nullable: false),
                    APIAddress = table.Column<string>(type: "nvarchar(256)", nullable: false),
                    APIPort = table.Column<string>(type: "nvarchar(256)", nullable: false),
                    KaleidoscopeAddress = table.Column<string>(type: "nvarchar(256)", nullable: false),
                    KaleidoscopePort = table.Column<string>(type: "nvarchar(256)", nullable: false)
                },
                constraints: table =>
                {
                    // Only the Guid ID is keyed, so nothing stops two rows from sharing the same
                    // Designation or HologramID.
                    table.PrimaryKey("PK_ExternalServers", x => x.ID);
                });

            // Each lifespan probe row belongs to one hologram, and a hologram can have many of
            // them because HologramID is not unique here.
            migrationBuilder.CreateTable(
                name: "HologramLifespanProbes",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    HologramID = table.Column<long>(type: "bigint", nullable: false),
                    ValidSinceTicks = table.Column<long>(type: "bigint", nullable: false),
                    ValidUpToTicks = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HologramLifespanProbes", x => x.ID);
                    // Cascade means deleting a Holograms row also deletes every probe row whose
                    // HologramID equals that row's HologramID; for example, deleting the hologram
                    // with HologramID 7 removes all probes carrying 7.
                    table.ForeignKey(
                        name: "FK_HologramLifespanProbes_Holograms_HologramID",
                        column: x => x.HologramID,
                        principalTable: "Holograms",
                        principalColumn: "HologramID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Position probes store X, Y and Z as SQL float (C# double) plus an int Latency.
            // RecordedTicks has no uniqueness constraint, so several readings with the same tick
            // value for one hologram are accepted.
            migrationBuilder.CreateTable(
                name: "HologramPositionProbes",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    HologramID = table.Column<long>(type: "bigint", nullable: false),
                    RecordedTicks = table.Column<long>(type: "bigint", nullable: false),
                    X = table.Column<double>(type: "float", nullable: false),
                    Y = table.Column<double>(type: "float", nullable: false),
                    Z = table.Column<double>(type: "float", nullable: false),
                    Latency = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HologramPositionProbes", x => x.ID);
                    // Same cascading rule as the lifespan probes: these rows disappear with their
                    // owning hologram, and inserting a row whose HologramID has no match in
                    // Holograms fails.
                    table.ForeignKey(
                        name: "FK_HologramPositionProbes_Holograms_HologramID",
                        column: x => x.HologramID,
                        principalTable: "Holograms",
                        principalColumn: "HologramID",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unlike Holograms, this table requires TopologyID, Transform and AdvancedTransform;
            // AdvancedTransform must be supplied whatever UseAdvancedTransform holds, and
            // LeftTicks is the only nullable column.
            migrationBuilder.CreateTable(
                name: "HologramTopology",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    HologramID = table.Column<long>(type: "bigint", nullable: false),
                    ApplicationPhotonID = table.Column<int>(type: "int", nullable: false),
                    Transform = table.Column<string>(type: "nvarchar(max)", maxLength: 2048, nullable: false),
                    UseAdvancedTransform = table.Column<bool>(type: "bit", nullable: false),
                    AdvancedTransform = table.Column<string>(type: "nvarchar(max)", maxLength: 3048, nullable: false),
                    TopologyID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    IsInternal = table.Column<bool>(type: "bit", nullable: false),
                    JoinedTicks = table.Column<long>(type: "bigint", nullable: false),
                    LeftTicks = table.Column<long>(type: "bigint", nullable: true),
                    LastActivityTicks = table.Column<long>(type: "bigint", nullable: false),
                    OriginHologramID = table.Column<long>(type: "bigint", nullable: false),
                    OriginApplicationPhotonID = table.Column<int>(type: "int", nullable: false),
                    OriginLastActivityTicks = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The Guid ID is the only key, so several topology rows may share one
                    // HologramID and TopologyID.
                    table.PrimaryKey("PK_HologramTopology", x => x.ID);
                    // Topology rows are removed along with their hologram and cannot reference a
                    // HologramID absent from Holograms.
                    table.ForeignKey(
                        name: "FK_HologramTopology_Holograms_HologramID",
                        column: x => x.HologramID,
                        principalTable: "Holograms",
                        principalColumn: "HologramID",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        private void Down_242(MigrationBuilder migrationBuilder)
        {
            // ExternalServers has no foreign keys, so its place in the drop order does not depend
            // on the other tables.
            migrationBuilder.DropTable(
                name: "ExternalServers");

            // The three child tables go before Holograms because their foreign keys reference its
            // HologramID alternate key, and dropping Holograms while those keys still exist would
            // fail.
            migrationBuilder.DropTable(
                name: "HologramLifespanProbes");

            migrationBuilder.DropTable(
                name: "HologramPositionProbes");

            migrationBuilder.DropTable(
                name: "HologramTopology");

            // Dropping Holograms last also removes its primary and alternate keys, which by this
            // point no foreign key references.
            migrationBuilder.DropTable(
                name: "Holograms");
        }
    }
}
