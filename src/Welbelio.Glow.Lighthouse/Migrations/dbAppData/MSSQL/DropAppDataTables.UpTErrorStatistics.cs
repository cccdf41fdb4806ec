/*
 * Creates the SQL Server table tErrorStatistics as one private step of the partial
 * DropAppDataTables migration. The step first defines every column with an explicit store type and
 * nullability, then sets a single-column primary key. The new table starts empty and has no
 * foreign keys or secondary indexes, so the many ID columns are not linked to other tables by the
 * database.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;



namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
	/// <inheritdoc />
	public partial class DropAppDataTables: Migration
	{
		/// <inheritdoc />
		private void Up_85(MigrationBuilder migrationBuilder)
		{
            // Each column's explicit SQL type decides what the database creates, so sErrorMessage,
            // sUserAgent and sReferer become nvarchar(max) and the two byte arrays become
            // varbinary(max), even though maxLength gives 4096, 262144 or 16777216. Every string
            // and byte array column accepts NULL, as do the two bigint columns
            // iErrorStatisticsAnnotationFlagID and iStatus. All other int and bigint columns are
            // NOT NULL without a default, so each insert must supply them. iCreationDate is stored
            // as a plain bigint rather than a date type.
            migrationBuilder.CreateTable
            (
                name: "tErrorStatistics",
                columns: table => new
                {
                    uErrorStatisticsKey = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    iErrorCodeKey = table.Column<long>(type: "bigint", nullable: false),
                    iPlatformID = table.Column<int>(type: "int", nullable: false),
                    iGroupID = table.Column<int>(type: "int", nullable: false),
                    iProjectID = table.Column<int>(type: "int", nullable: false),
                    iAppID = table.Column<int>(type: "int", nullable: false),
                    iAppVersionID = table.Column<long>(type: "bigint", nullable: false),
                    sErrorMessage = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    bStackTrace = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    iTimesReported = table.Column<int>(type: "int", nullable: false),
                    bRequestBody = table.Column<byte[]>(type: "varbinary(max)", maxLength: 16777216, nullable: true),
                    iSDKVersionID = table.Column<long>(type: "bigint", nullable: false),
                    iEntityID = table.Column<int>(type: "int", nullable: false),
                    iFunctionID = table.Column<int>(type: "int", nullable: false),
                    iDeploymentEnvironmentID = table.Column<int>(type: "int", nullable: false),
                    iMethodID = table.Column<int>(type: "int", nullable: false),
                    sServerPath = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    iServerPort = table.Column<int>(type: "int", nullable: false),
                    sUserAgent = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    sReferer = table.Column<string>(type: "nvarchar(max)", maxLength: 262144, nullable: true),
                    sThreadID = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    sSource = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    sFile = table.Column<string>(type: "nvarchar(1024)", maxLength: 1024, nullable: true),
                    sClientError = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    iErrorStatisticsStatusFlagID = table.Column<long>(type: "bigint", nullable: false),
                    iErrorStatisticsAnnotationFlagID = table.Column<long>(type: "bigint", nullable: true),
                    iCreatedByModuleID = table.Column<long>(type: "bigint", nullable: false),
                    iCreatedByUserID = table.Column<long>(type: "bigint", nullable: false),
                    iCreationDate = table.Column<long>(type: "bigint", nullable: false),
                    iStatus = table.Column<long>(type: "bigint", nullable: true)
                },
                constraints: table =>
                {
                    // The Guid column uErrorStatisticsKey is the table's only constraint, named
                    // PK_tErrorStatistics. No default value is defined for it, so each insert must
                    // provide its own unique key.
                    table.PrimaryKey("PK_tErrorStatistics", x => x.uErrorStatisticsKey);
                });
		}
	}
}
