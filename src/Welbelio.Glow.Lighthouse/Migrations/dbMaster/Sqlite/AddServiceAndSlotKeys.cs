/*
 * Reverts a schema migration on SQLite through a fixed sequence of MigrationBuilder operations,
 * which EF Core's migration runner executes when this migration is rolled back. Foreign keys are
 * dropped first, then whole tables, then indexes, then columns, so no constraint or index still
 * names a table or column at the moment it disappears. Column renames and re-added columns then
 * restore the earlier shape of Services, QuantumSpaces, QuantumSpaceRoles, Incidents and
 * TimelineEvents. ServiceConfigurations is recreated next, and indexes and foreign keys come last,
 * once every table and column they name exists again.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814
#pragma warning disable CA1861

namespace Welbelio.Glow.Lighthouse.Migrations.dbMaster.Sqlite
{
    /// <inheritdoc />
    public partial class AddServiceAndSlotKeys : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped before the Alerts table and the Incidents.AlertId column are removed further
            // down, since this constraint ties those two together.
            migrationBuilder.DropForeignKey(
                name: "FK_Incidents_Alerts_AlertId",
                table: "Incidents");

            // Removed here and added back near the end, after QuantumSpaceUserRoles.QuantumSpaceId
            // has been made non-nullable; the re-added key uses cascade delete.
            migrationBuilder.DropForeignKey(
                name: "FK_QuantumSpaceUserRoles_QuantumSpaces_QuantumSpaceId",
                table: "QuantumSpaceUserRoles");

            // Must go before Services.QuantumSpaceId is renamed to ServiceHost; after rollback
            // Services points at Holograms through a newly added HologramId column instead.
            migrationBuilder.DropForeignKey(
                name: "FK_Services_QuantumSpaces_QuantumSpaceId",
                table: "Services");

            // Both TimelineEvents keys are dropped here and recreated at the end with SetNull
            // deletes, bracketing the changes to that table such as dropping ChangeSet and adding
            // Context.
            migrationBuilder.DropForeignKey(
                name: "FK_TimelineEvents_Deployments_DeploymentId",
                table: "TimelineEvents");

            migrationBuilder.DropForeignKey(
                name: "FK_TimelineEvents_Holograms_HologramId",
                table: "TimelineEvents");

            // Can be dropped now because the Incidents key that referred to it was removed first.
            migrationBuilder.DropTable(
                name: "Alerts");

            // Dropping a table deletes all of its rows; nothing in Down copies this data
            // elsewhere, so rolling back loses it.
            migrationBuilder.DropTable(
                name: "AppFeatureFlags");

            migrationBuilder.DropTable(
                name: "BlockedEntityAuthKeys");

            migrationBuilder.DropTable(
                name: "HologramServiceConfigurations");

            migrationBuilder.DropTable(
                name: "IncidentFilters");

            migrationBuilder.DropTable(
                name: "IPFilters");

            migrationBuilder.DropTable(
                name: "QuantumSpaceUserSavedRayLogs");

            migrationBuilder.DropTable(
                name: "ServiceServiceGroup");

            migrationBuilder.DropTable(
                name: "SlotReservations");

            migrationBuilder.DropTable(
                name: "UserGenericData");

            // Dropped last of the tables; if any earlier-dropped table such as
            // HologramServiceConfigurations refers to it, that reference is already gone by this
            // point.
            migrationBuilder.DropTable(
                name: "HologramServices");

            // Must be removed before QuantumSpaceId is renamed; a unique index on HologramId and
            // NameNORMALIZED takes its place near the end.
            migrationBuilder.DropIndex(
                name: "IX_Services_QuantumSpaceId_NameNORMALIZED",
                table: "Services");

            // Replaced later by two single-column indexes, one on Name and one on QuantumSpaceId.
            migrationBuilder.DropIndex(
                name: "IX_ServiceGroups_QuantumSpaceId_NameLower",
                table: "ServiceGroups");

            // Replaced later by two composite indexes that both lead with QuantumSpaceId, one
            // paired with RoleId and one with UserId.
            migrationBuilder.DropIndex(
                name: "IX_QuantumSpaceUserRoles_RoleId_UserId",
                table: "QuantumSpaceUserRoles");

            // Dropped before SlotId is renamed to LoggingSlotId; Down recreates no index on the
            // renamed column.
            migrationBuilder.DropIndex(
                name: "IX_QuantumSpaces_SlotId",
                table: "QuantumSpaces");

            // Has to precede dropping the AlertId column it covers.
            migrationBuilder.DropIndex(
                name: "IX_Incidents_AlertId",
                table: "Incidents");

            // Covers State, which is renamed to IsRead below, so it is removed first and not
            // recreated.
            migrationBuilder.DropIndex(
                name: "IX_Incidents_QuantumSpaceId_UserId_State",
                table: "Incidents");

            // Not recreated, so after rollback EntityGroups has no index on NameLower.
            migrationBuilder.DropIndex(
                name: "IX_EntityGroups_NameLower",
                table: "EntityGroups");

            // The three Users settings columns are discarded together with their stored values.
            migrationBuilder.DropColumn(
                name: "AllowLighthouseWebAPI",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "EmailNotifications",
                table: "Users");

            migrationBuilder.DropColumn(
                name: "PushNotifications",
                table: "Users");

            // TimelineEvents swaps ChangeSet for a re-added Context column further down; no data
            // is carried from one to the other.
            migrationBuilder.DropColumn(
                name: "ChangeSet",
                table: "TimelineEvents");

            // Services loses DataSeed, DeploymentId and DeploymentVersion along with their values.
            migrationBuilder.DropColumn(
                name: "DataSeed",
                table: "Services");

            migrationBuilder.DropColumn(
                name: "DeploymentId",
                table: "Services");

            migrationBuilder.DropColumn(
                name: "DeploymentVersion",
                table: "Services");

            // From here through ServerTimings, QuantumSpaces loses its per-space settings columns,
            // each drop removing that column's data for every row.
            migrationBuilder.DropColumn(
                name: "DataSeed",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "Description",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "ExtraCORS",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "GlobalRateLimit",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "InspectUrlFilter",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "IsInInspect",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "LoggingHandlingMode_CreditCard",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "LoggingHandlingMode_Email",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "LoggingHandlingMode_IP",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "LoggingHandlingMode_Telephone",
                table: "QuantumSpaces");

            // The MaLi_AnomalyDetector columns come in Sensitivity and Threshold pairs: one pair
            // each for request count, request duration, and status code groups 000, 2xx, 4xx and
            // 5xx, twelve columns in all.
            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_RequestCount_Sensitivity",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_RequestCount_Threshold",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_RequestDuration_Sensitivity",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_RequestDuration_Threshold",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_000_Sensitivity",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_000_Threshold",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Sensitivity",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_2xx_Threshold",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Sensitivity",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_4xx_Threshold",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Sensitivity",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "MaLi_AnomalyDetector_ResponseStatusCodes_5xx_Threshold",
                table: "QuantumSpaces");

            // Five SecretsProvider columns go together: the base column plus AutoPrefix, KeyVault,
            // Prefix and Region.
            migrationBuilder.DropColumn(
                name: "SecretsProvider",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "SecretsProvider_AutoPrefix",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "SecretsProvider_KeyVault",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "SecretsProvider_Prefix",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "SecretsProvider_Region",
                table: "QuantumSpaces");

            migrationBuilder.DropColumn(
                name: "ServerTimings",
                table: "QuantumSpaces");

            // QuantumSpaceRoles loses eight permission columns here; Management_Users is kept and
            // renamed to Jobs below instead of being dropped.
            migrationBuilder.DropColumn(
                name: "App_AppCaches",
                table: "QuantumSpaceRoles");

            migrationBuilder.DropColumn(
                name: "App_AppFeatureFlags",
                table: "QuantumSpaceRoles");

            migrationBuilder.DropColumn(
                name: "App_AppJobs",
                table: "QuantumSpaceRoles");

            migrationBuilder.DropColumn(
                name: "App_AppStateMachines",
                table: "QuantumSpaceRoles");

            migrationBuilder.DropColumn(
                name: "Management_Alerts",
                table: "QuantumSpaceRoles");

            migrationBuilder.DropColumn(
                name: "Management_IPFiltering",
                table: "QuantumSpaceRoles");

            migrationBuilder.DropColumn(
                name: "Management_Jobs",
                table: "QuantumSpaceRoles");

            migrationBuilder.DropColumn(
                name: "Management_Roles",
                table: "QuantumSpaceRoles");

            // Both the foreign key and the index on AlertId were removed earlier, so nothing
            // references the column when it goes.
            migrationBuilder.DropColumn(
                name: "AlertId",
                table: "Incidents");

            migrationBuilder.DropColumn(
                name: "AppFSMBucketId",
                table: "Incidents");

            migrationBuilder.DropColumn(
                name: "AppFSMMachineId",
                table: "Incidents");

            migrationBuilder.DropColumn(
                name: "AppJobId",
                table: "Incidents");

            migrationBuilder.DropColumn(
                name: "AppJobQueueId",
                table: "Incidents");

            migrationBuilder.DropColumn(
                name: "ArchiveTimestamp",
                table: "Incidents");

            migrationBuilder.DropColumn(
                name: "InReviewTimestamp",
                table: "Incidents");

            // ReportedByEntityType2 is dropped and ReportedByEntityType is added back below as
            // nullable TEXT of up to 256 characters; values are not copied between them.
            migrationBuilder.DropColumn(
                name: "ReportedByEntityType2",
                table: "Incidents");

            // TargetEndpoint likewise gives way to a re-added nullable TargetAction column.
            migrationBuilder.DropColumn(
                name: "TargetEndpoint",
                table: "Incidents");

            migrationBuilder.DropColumn(
                name: "EntityFlags",
                table: "Entities");

            // A rename keeps stored values, so each row's former QuantumSpaceId number ends up in
            // ServiceHost; the key and index on the old name were already removed above.
            migrationBuilder.RenameColumn(
                name: "QuantumSpaceId",
                table: "Services",
                newName: "ServiceHost");

            migrationBuilder.RenameColumn(
                name: "SlotId",
                table: "QuantumSpaces",
                newName: "LoggingSlotId");

            // Renaming rather than dropping keeps the values held under Management_Users, which
            // afterwards read as the Jobs column.
            migrationBuilder.RenameColumn(
                name: "Management_Users",
                table: "QuantumSpaceRoles",
                newName: "Jobs");

            // No conversion is applied, so whatever values State held become IsRead's values
            // unchanged; ResolvedTimestamp is carried over to ReadTimestamp the same way.
            migrationBuilder.RenameColumn(
                name: "State",
                table: "Incidents",
                newName: "IsRead");

            migrationBuilder.RenameColumn(
                name: "ResolvedTimestamp",
                table: "Incidents",
                newName: "ReadTimestamp");

            // Added as nullable, so existing timeline rows get NULL; SQLite does not enforce the
            // declared 4096 maxLength on TEXT.
            migrationBuilder.AddColumn<string>(
                name: "Context",
                table: "TimelineEvents",
                type: "TEXT",
                maxLength: 4096,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AppSettings",
                table: "Services",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "AssemblyFileName",
                table: "Services",
                type: "TEXT",
                maxLength: 1024,
                nullable: true);

            // A non-nullable column added to a table that already has rows needs a default; every
            // existing service gets false.
            migrationBuilder.AddColumn<bool>(
                name: "HasDefaultModule",
                table: "Services",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // Every existing service gets HologramId 0, so when the unique HologramId and
            // NameNORMALIZED index is created later, those rows must already have distinct
            // NameNORMALIZED values for the index to build.
            migrationBuilder.AddColumn<long>(
                name: "HologramId",
                table: "Services",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // Made non-nullable before FK_QuantumSpaceUserRoles_QuantumSpaces_QuantumSpaceId is
            // re-added at the end. SQLite cannot alter a column in place, so EF Core carries this
            // out by rebuilding the table.
            migrationBuilder.AlterColumn<long>(
                name: "QuantumSpaceId",
                table: "QuantumSpaceUserRoles",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L,
                oldClrType: typeof(long),
                oldType: "INTEGER",
                oldNullable: true);

            // Nullable, so every existing space starts with NULL here; the SetNull key added later
            // clears the value again if the referenced user is deleted.
            migrationBuilder.AddColumn<long>(
                name: "LockedByUserId",
                table: "QuantumSpaces",
                type: "INTEGER",
                nullable: true);

            // Restored as nullable, so every existing incident gets NULL rather than the dropped
            // ReportedByEntityType2 value.
            migrationBuilder.AddColumn<string>(
                name: "ReportedByEntityType",
                table: "Incidents",
                type: "TEXT",
                maxLength: 256,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "TargetAction",
                table: "Incidents",
                type: "TEXT",
                maxLength: 256,
                nullable: true);

            // Recreated with an autoincrementing Id. Log's maxLength of 10485760 is 10 × 1024 ×
            // 1024 and Context's is 8192; neither limit is enforced by SQLite on TEXT.
            migrationBuilder.CreateTable(
                name: "ServiceConfigurations",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ServiceId = table.Column<long>(type: "INTEGER", nullable: false),
                    Context = table.Column<string>(type: "TEXT", maxLength: 8192, nullable: true),
                    Log = table.Column<string>(type: "TEXT", maxLength: 10485760, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ServiceConfigurations", x => x.Id);
                    // Cascade delete: removing a Services row also removes its
                    // ServiceConfigurations rows.
                    table.ForeignKey(
                        name: "FK_ServiceConfigurations_Services_ServiceId",
                        column: x => x.ServiceId,
                        principalTable: "Services",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Uniqueness applies to the pair, so a normalized name may repeat under different
            // HologramId values but not within a single one.
            migrationBuilder.CreateIndex(
                name: "IX_Services_HologramId_NameNORMALIZED",
                table: "Services",
                columns: new[] { "HologramId", "NameNORMALIZED" },
                unique: true);

            // Together with the QuantumSpaceId index below, this stands in for the composite
            // QuantumSpaceId and NameLower index dropped earlier, and it is not unique.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroups_Name",
                table: "ServiceGroups",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_ServiceGroups_QuantumSpaceId",
                table: "ServiceGroups",
                column: "QuantumSpaceId");

            // Neither composite index is unique, so duplicate space and role or space and user
            // pairs are still allowed.
            migrationBuilder.CreateIndex(
                name: "IX_QuantumSpaceUserRoles_QuantumSpaceId_RoleId",
                table: "QuantumSpaceUserRoles",
                columns: new[] { "QuantumSpaceId", "RoleId" });

            migrationBuilder.CreateIndex(
                name: "IX_QuantumSpaceUserRoles_QuantumSpaceId_UserId",
                table: "QuantumSpaceUserRoles",
                columns: new[] { "QuantumSpaceId", "UserId" });

            // Indexes on LockedByUserId and on the two Jobs user columns are created before the
            // foreign keys that use those columns.
            migrationBuilder.CreateIndex(
                name: "IX_QuantumSpaces_LockedByUserId",
                table: "QuantumSpaces",
                column: "LockedByUserId");

            // Down does not create or alter Jobs itself; only its CreatedByUserId and
            // EditedByUserId columns gain indexes and keys here.
            migrationBuilder.CreateIndex(
                name: "IX_Jobs_CreatedByUserId",
                table: "Jobs",
                column: "CreatedByUserId");

            migrationBuilder.CreateIndex(
                name: "IX_Jobs_EditedByUserId",
                table: "Jobs",
                column: "EditedByUserId");

            // Backs lookups through FK_ServiceConfigurations_Services_ServiceId, which was
            // declared inside CreateTable without its own index.
            migrationBuilder.CreateIndex(
                name: "IX_ServiceConfigurations_ServiceId",
                table: "ServiceConfigurations",
                column: "ServiceId");

            // SetNull: deleting a user keeps the job rows and clears CreatedByUserId;
            // EditedByUserId below behaves the same way.
            migrationBuilder.AddForeignKey(
                name: "FK_Jobs_Users_CreatedByUserId",
                table: "Jobs",
                column: "CreatedByUserId",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_Jobs_Users_EditedByUserId",
                table: "Jobs",
                column: "EditedByUserId",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            // SetNull: deleting the referenced user leaves the space row in place with
            // LockedByUserId cleared.
            migrationBuilder.AddForeignKey(
                name: "FK_QuantumSpaces_Users_LockedByUserId",
                table: "QuantumSpaces",
                column: "LockedByUserId",
                principalTable: "Users",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            // Cascade: deleting a QuantumSpaces row deletes its user-role rows, which is possible
            // now that QuantumSpaceId is required.
            migrationBuilder.AddForeignKey(
                name: "FK_QuantumSpaceUserRoles_QuantumSpaces_QuantumSpaceId",
                table: "QuantumSpaceUserRoles",
                column: "QuantumSpaceId",
                principalTable: "QuantumSpaces",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Cascade: deleting a hologram deletes its services and, through the
            // ServiceConfigurations key, their configurations as well.
            migrationBuilder.AddForeignKey(
                name: "FK_Services_Holograms_HologramId",
                table: "Services",
                column: "HologramId",
                principalTable: "Holograms",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);

            // Added last, once both TimelineEvents and its principal tables are in their
            // rolled-back shape.
            migrationBuilder.AddForeignKey(
                name: "FK_TimelineEvents_Deployments_DeploymentId",
                table: "TimelineEvents",
                column: "DeploymentId",
                principalTable: "Deployments",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);

            migrationBuilder.AddForeignKey(
                name: "FK_TimelineEvents_Holograms_HologramId",
                table: "TimelineEvents",
                column: "HologramId",
                principalTable: "Holograms",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);
        }
    }
}
