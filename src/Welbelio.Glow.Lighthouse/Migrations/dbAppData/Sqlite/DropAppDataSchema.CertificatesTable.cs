/*
 * Defines one step of an Entity Framework Core migration for SQLite. Up_186 creates the
 * Certificates table with its columns and primary key, and Down_186 undoes it by dropping that
 * table, so the two form an inverse pair. Both act only through the MigrationBuilder they are
 * given.
 */
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_186(MigrationBuilder migrationBuilder)
        {
            // Column types follow SQLite storage classes: Guid and DateTime values are stored as
            // TEXT, while bool, int and long all map to INTEGER. Columns marked nullable: false
            // need a value on every insert, so rows that leave them out are rejected. SQLite does
            // not enforce maxLength itself; the limits only describe the model. For example, a
            // 5000-character Status would still be stored unless the application rejects it first.
            migrationBuilder.CreateTable(
                name: "Certificates",
                columns: table => new
                {
                    Thumbprint = table.Column<Guid>(type: "TEXT", nullable: false),
                    StatusProcessValueFlags = table.Column<long>(type: "INTEGER", nullable: false),
                    StatusProcessRetryCount = table.Column<int>(type: "INTEGER", nullable: false),
                    StatusProcessDt = table.Column<int>(type: "INTEGER", nullable: false),
                    StatusDt = table.Column<int>(type: "INTEGER", nullable: false),
                    Status = table.Column<string>(type: "TEXT", maxLength: 4096, nullable: true),
                    StatusChangeDt = table.Column<long>(type: "INTEGER", nullable: false),
                    State = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    Revoked = table.Column<string>(type: "TEXT", maxLength: 32, nullable: true),
                    Name = table.Column<string>(type: "TEXT", maxLength: 2048, nullable: true),
                    EmailRecipient = table.Column<int>(type: "INTEGER", nullable: false),
                    EmailNotificationDaysSelfSigned_notification_expiring_footer = table.Column<long>(type: "INTEGER", nullable: true),
                    EmailNotificationDaysInternal_notification_value = table.Column<long>(type: "INTEGER", nullable: true),
                    EmailNotificationDaysExternal_notification_value = table.Column<string>(type: "TEXT", nullable: true),
                    EmailIdentity = table.Column<bool>(type: "INTEGER", nullable: false),
                    EmailBCCSubject = table.Column<bool>(type: "INTEGER", nullable: false),
                    EmailBCCRecipient = table.Column<long>(type: "INTEGER", nullable: false),
                    Curve = table.Column<string>(type: "TEXT", maxLength: 256, nullable: true),
                    Created = table.Column<long>(type: "INTEGER", nullable: false),
                    Counter = table.Column<long>(type: "INTEGER", nullable: true),
                    CounterTotalValue = table.Column<long>(type: "INTEGER", nullable: false),
                    ACMEUrl = table.Column<long>(type: "INTEGER", nullable: false),
                    Path = table.Column<long>(type: "INTEGER", nullable: false),
                    DateCreated = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Thumbprint is the only key column, so no two rows may share a Thumbprint.
                    // Because the Guid is kept as TEXT, lookups compare its string form.
                    table.PrimaryKey("PK_Certificates", x => x.Thumbprint);
                });
        }

        /// <inheritdoc />
        private void Down_186(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes every stored certificate row along with the schema, so
            // running this step loses that data for good.
            migrationBuilder.DropTable(
                name: "Certificates");
        }
    }
}
