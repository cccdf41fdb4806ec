/*
 * EF Core migration for the SQLite metrics context that changes the Metric column of
 * InstanceDataBuckets_HOURLY; Up drops its 512 maximum length and Down restores it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.MetricsDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbMetrics.Sqlite
{
    /// <inheritdoc />
    [DbContext(typeof(dbMetricsSchemaContext_Sqlite))]
    [Migration("20250105231350_v0")]
    public partial class InitialMetricsSchema : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Removes the 512 length limit while keeping Metric a required TEXT column; the old
            // arguments record the column's previous shape for the provider.
            migrationBuilder.AlterColumn<string>(
                name: "Metric",
                schema: "dbGlowLighthouse",
                table: "InstanceDataBuckets_HOURLY",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "TEXT",
                oldMaxLength: 512);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by putting maxLength 512 back on the same non-null TEXT column.
            migrationBuilder.AlterColumn<string>(
                name: "Metric",
                schema: "dbGlowLighthouse",
                table: "InstanceDataBuckets_HOURLY",
                type: "TEXT",
                maxLength: 512,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "TEXT");
        }
    }
}
