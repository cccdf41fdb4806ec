/*
 * Creates two SQL Server tables, AddOns and AppData, with Entity Framework Core migration builder
 * calls, and removes them again. Up_98 builds both tables with their columns and primary keys.
 * Down_98 drops the same two tables, so running it after Up_98 brings the schema back to where it
 * was before. Neither table gets a foreign key or index beyond its primary key, so the two
 * creations and drops do not depend on each other.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL;

public partial class DropAppDataTables : Migration
{
    /// <inheritdoc />
    private void Up_98(MigrationBuilder migrationBuilder)
    {
        // AddOns keeps package and icon bytes inline in varbinary(max) columns next to the
        // metadata. Where a column gives both an explicit max type and a maxLength, the explicit
        // type string is the column SQL Server creates. For example, SourcePath becomes
        // nvarchar(max), so the database itself will not reject a 5000-character path; the 4096
        // figure stays only in the migration's model metadata. The time columns are plain bigint
        // values, not datetime. ModificationTime and ContentQuota are the only nullable numeric
        // columns here.
        migrationBuilder.CreateTable(
            name: "AddOns",
            columns: table => new
            {
                ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                StorageUsed = table.Column<long>(type: "bigint", nullable: false),
                CRC = table.Column<int>(type: "int", nullable: false),
                Type = table.Column<int>(type: "int", nullable: false),
                IsDynamicALL = table.Column<int>(type: "int", nullable: false),
                IsDynamicAddons = table.Column<int>(type: "int", nullable: false),
                PackageSize = table.Column<long>(type: "bigint", nullable: false),
                SourcePath = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                IconData = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                IconFormat = table.Column<int>(type: "int", nullable: false),
                PackageData = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                PackageContainerID = table.Column<long>(type: "bigint", nullable: false),
                IsDynamicSubscriptions = table.Column<int>(type: "int", nullable: false),
                BlobStorageLocation = table.Column<int>(type: "int", nullable: false),
                PackageVersion = table.Column<int>(type: "int", nullable: false),
                SiteID = table.Column<int>(type: "int", nullable: false),
                Name = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                Identifier = table.Column<int>(type: "int", nullable: false),
                Description = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                Directive = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                PermissionID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                VersionID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                HashName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                HashTitle = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                CreationTime = table.Column<long>(type: "bigint", nullable: false),
                ModificationTime = table.Column<long>(type: "bigint", nullable: true),
                UsageCount = table.Column<long>(type: "bigint", nullable: false),
                LastUsageTime = table.Column<long>(type: "bigint", nullable: false),
                UseStateMessages = table.Column<long>(type: "bigint", nullable: false),
                ContentQuota = table.Column<long>(type: "bigint", nullable: true)
            },
            constraints: table =>
            {
                // The single Guid column ID is the whole key, so two add-on rows may share SiteID,
                // Name or Identifier. No uniqueness on those columns is enforced here.
                table.PrimaryKey("PK_AddOns", x => x.ID);
            });

        // AppData follows the same pattern as AddOns: nvarchar(max) text with larger maxLength
        // metadata, varbinary(max) image blobs, and bigint timestamps. It also adds paired quota
        // and usage counters for the data, photo, hologram and fiber spaces. All of those counters
        // are non-nullable, so inserts must supply a value for each one; only ModificationTime may
        // be null.
        migrationBuilder.CreateTable(
            name: "AppData",
            columns: table => new
            {
                SiteID = table.Column<int>(type: "int", nullable: false),
                ApplicationID = table.Column<long>(type: "bigint", nullable: false),
                AppName = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                ImageData = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                ProductMode = table.Column<int>(type: "int", nullable: false),
                ImageHolderID = table.Column<int>(type: "int", nullable: false),
                LastModifiedVersionDataID = table.Column<int>(type: "int", nullable: false),
                ApplicationListContainerDataID = table.Column<int>(type: "int", nullable: false),
                ApplicationAppName = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                GPSToken = table.Column<int>(type: "int", nullable: false),
                OriginalImageHolderID = table.Column<int>(type: "int", nullable: false),
                ImageHolderData = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                ApplicationsContainerID = table.Column<long>(type: "bigint", nullable: false),
                BlobStorageLocation = table.Column<int>(type: "int", nullable: false),
                ApplicationAppListID = table.Column<int>(type: "int", nullable: false),
                StorageUsed = table.Column<long>(type: "bigint", nullable: false),
                AppListString = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                AppsString = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                ListPermission = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                AppPermission = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                AppName_ns = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                AppTitle_ns = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                CreationTime = table.Column<long>(type: "bigint", nullable: false),
                ModificationTime = table.Column<long>(type: "bigint", nullable: true),
                UsageCount = table.Column<long>(type: "bigint", nullable: false),
                LastUsageTime = table.Column<long>(type: "bigint", nullable: false),
                Enabled = table.Column<long>(type: "bigint", nullable: false),
                DataSpaceQuota = table.Column<long>(type: "bigint", nullable: false),
                PhotoSpaceQuota = table.Column<long>(type: "bigint", nullable: false),
                HologramSpaceQuota = table.Column<long>(type: "bigint", nullable: false),
                FiberSpaceQuota = table.Column<long>(type: "bigint", nullable: false),
                PhotoSpaceUsed = table.Column<long>(type: "bigint", nullable: false),
                HologramSpaceUsed = table.Column<long>(type: "bigint", nullable: false),
                FiberSpaceUsed = table.Column<long>(type: "bigint", nullable: false),
                FiberStorage = table.Column<long>(type: "bigint", nullable: false)
            },
            constraints: table =>
            {
                // The key is composite, so ApplicationID only has to be unique within one SiteID.
                // For example, rows (1, 42) and (2, 42) can both exist, but a second (1, 42) is
                // rejected. SiteID comes first in the key, so it is the leading column of the
                // key's index.
                table.PrimaryKey("PK_AppData", x => new { x.SiteID, x.ApplicationID });
            });
    }

    /// <inheritdoc />
    private void Down_98(MigrationBuilder migrationBuilder)
    {
        // DropTable removes the table together with every stored row and blob, so running this
        // method discards the add-on data rather than archiving it.
        migrationBuilder.DropTable(
            name: "AddOns");

        // AppData has no foreign key to AddOns, so the two drops would succeed in either order.
        migrationBuilder.DropTable(
            name: "AppData");
    }
}
