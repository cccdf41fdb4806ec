/*
 * Defines one step of the CreateEntriesTable migration for PostgreSQL: Up_6 creates the
 * EntriesMetadata table of sensor readings and the EntriesMetaquery table of named references to
 * those rows, along with their indexes, and Down_6 drops both tables again. Both methods are
 * private, so they run only when another member of this partial class calls them. Up_6 must create
 * each table before the indexes that name it.
 */
#nullable disable
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.PostgreSQL
{
    /// <inheritdoc />
    public partial class CreateEntriesTable : Migration
    {
        /// <inheritdoc />
        private void Up_6(MigrationBuilder migrationBuilder)
        {
            // Each row is one sensor reading: the report, sensor, device and tenant identifiers
            // and a timestamp are required, and every measurement column is nullable. Illumination
            // maps a C# uint to bigint because uint values reach 4,294,967,295, above integer's
            // 2,147,483,647 limit. PostgreSQL reads an unsized "float" as double precision, so C#
            // float values widen without loss. numeric(18,4) keeps 4 decimal places and at most 14
            // digits before the point, so 12345.67891 is stored as 12345.6789. DeviceId and
            // TenantId omit maxLength, but their character varying(32) type still limits them to
            // 32 characters.
            migrationBuilder.CreateTable(
                name: "EntriesMetadata",
                columns: table => new
                {
                    MetadataId = table.Column<long>(type: "bigserial", nullable: false),
                    ReportId = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    SensorId = table.Column<string>(type: "character varying(32)", maxLength: 32, nullable: false),
                    Timestamp = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    DeviceId = table.Column<string>(type: "character varying(32)", nullable: false),
                    TenantId = table.Column<string>(type: "character varying(32)", nullable: false),
                    AmbientTemperature = table.Column<float>(type: "float", nullable: true),
                    AmbientHumidity = table.Column<float>(type: "float", nullable: true),
                    AmbientPressure = table.Column<float>(type: "float", nullable: true),
                    GroundTemperature = table.Column<float>(type: "float", nullable: true),
                    GroundHumidity = table.Column<float>(type: "float", nullable: true),
                    Illumination = table.Column<uint>(type: "bigint", nullable: true),
                    UltraLowFrequency = table.Column<float>(type: "float", nullable: true),
                    VeryLowFrequency = table.Column<float>(type: "float", nullable: true),
                    LowFrequency = table.Column<float>(type: "float", nullable: true),
                    MediumFrequency = table.Column<float>(type: "float", nullable: true),
                    HighFrequency = table.Column<float>(type: "float", nullable: true),
                    VeryHighFrequency = table.Column<float>(type: "float", nullable: true),
                    UltraHighFrequency = table.Column<float>(type: "float", nullable: true),
                    Latitude = table.Column<double>(type: "double precision", nullable: true),
                    Longitude = table.Column<double>(type: "double precision", nullable: true),
                    GPSTime = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    CurrentX = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    CurrentY = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    CurrentZ = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    GyroX = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    GyroY = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    GyroZ = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    MagneticX = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    MagneticY = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    MagneticZ = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    NorthX = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    NorthY = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    NorthZ = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    RotationAngle = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    Heading = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    Pitch = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    Roll = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    OzoneConcentration = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    CarbonDioxideConcentration = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    NitrogenOxidesConcentration = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    CarbonMonoxideConcentration = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    SulfurDioxideConcentration = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    AltitudePressure = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    Altitude_msl = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    Altitude_agl = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    TerrainAltitude = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    TerrainCurvature = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    BoardTemperature = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    SolarBoardCurrent = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    SolarBoardVoltage = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    ChargeCurrent = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    ChargeVoltage = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    MainBatteryCurrent = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    MainBatteryVoltage = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    MDCBatteryCurrent = table.Column<decimal>(type: "numeric(18,4)", nullable: true),
                    MDCBatteryVoltage = table.Column<decimal>(type: "numeric(18,4)", nullable: true)
                },
                constraints: table =>
                {
                    // The key is (Timestamp, MetadataId) in that order, so its index sorts by time
                    // first. MetadataId is a bigserial, filled from a sequence, so two rows with
                    // the same Timestamp still get distinct keys.
                    table.PrimaryKey("PK_Entries_QES", x => new { x.Timestamp, x.MetadataId });
                });

            // This table has no constraints lambda, so it gets no primary key and no foreign key.
            // A link to EntriesMetadata through the (Timestamp, MetadataId) pair exists only as
            // the rows are written. MetaqueryId is still filled from its own bigserial sequence.
            // ReportId repeats the 32-character limit used in EntriesMetadata.
            migrationBuilder.CreateTable(
                name: "EntriesMetaquery",
                columns: table => new
                {
                    MetaqueryId = table.Column<long>(type: "bigserial", nullable: false),
                    Name = table.Column<string>(type: "varchar(128)", nullable: false),
                    MetadataId = table.Column<long>(type: "bigint", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    ReportId = table.Column<string>(type: "varchar(32)", maxLength: 32, nullable: false)
                });

            // This and the next three indexes are single-column and non-unique, so many readings
            // may share a device, report, sensor or tenant. They speed up filtering on each
            // identifier alone.
            migrationBuilder.CreateIndex(
                name: "IDX_Entries_DeviceId",
                table: "EntriesMetadata",
                column: "DeviceId");

            // The index is non-unique, so it speeds up lookups for all readings belonging to one
            // report.
            migrationBuilder.CreateIndex(
                name: "IDX_Entries_ReportId",
                table: "EntriesMetadata",
                column: "ReportId");

            // The index is non-unique, so it speeds up lookups for all readings from one sensor.
            migrationBuilder.CreateIndex(
                name: "IDX_Entries_SensorId",
                table: "EntriesMetadata",
                column: "SensorId");

            // The index is non-unique, so it speeds up lookups for all readings belonging to one
            // tenant.
            migrationBuilder.CreateIndex(
                name: "IDX_Entries_TenantId",
                table: "EntriesMetadata",
                column: "TenantId");

            // The columns follow the same order as the EntriesMetadata key, so matching a
            // metaquery row to its reading can use both indexes on the same pair.
            migrationBuilder.CreateIndex(
                name: "IX_EntriesMetaquery_MetadataId",
                table: "EntriesMetaquery",
                columns: new[] { "Timestamp", "MetadataId" });

            // The index is non-unique, since the table declares no key, so it only speeds up
            // lookups by MetaqueryId without enforcing uniqueness.
            migrationBuilder.CreateIndex(
                name: "IX_Query_MetaqueryId",
                table: "EntriesMetaquery",
                column: "MetaqueryId");

            // The index is non-unique, so several metaquery rows may share one Name.
            migrationBuilder.CreateIndex(
                name: "IX_Query_Name",
                table: "EntriesMetaquery",
                column: "Name");
        }

        /// <inheritdoc />
        private void Down_6(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped in reverse order of creation. Dropping a table removes its
            // indexes too, so Down_6 needs no DropIndex calls.
            migrationBuilder.DropTable(
                name: "EntriesMetaquery");

            // Dropping EntriesMetadata also removes its primary key and its four IDX_Entries_*
            // indexes.
            migrationBuilder.DropTable(
                name: "EntriesMetadata");
        }
    }
}
