/*
 * Adds the ServerMemberTemplates table and removes it again, as one pair of steps in the
 * DropAppDataTables migration. Up_160 creates the table keyed by a Guid, with three nullable
 * columns that point back at rows of the same table, and then indexes those columns. Down_160
 * reverses this by dropping the table, which also removes its keys, indexes and data.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_160(MigrationBuilder migrationBuilder)
        {
            // The table is created with its primary and foreign keys in one statement. This lets
            // the self-references be declared before any rows exist. Guid columns store as
            // uniqueidentifier, long as bigint and bool as bit.
            migrationBuilder.CreateTable(
                name: "ServerMemberTemplates",
                columns: table => new
                {
                    UI = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    ObjectVersion = table.Column<long>(type: "bigint", nullable: false),
                    _DataLog = table.Column<int>(type: "int", nullable: false),
                    _DataLevel = table.Column<int>(type: "int", nullable: false),
                    _DataLevelMin = table.Column<int>(type: "int", nullable: false),
                    CacheData = table.Column<string>(type: "nvarchar(max)", maxLength: 4096, nullable: true),
                    ControllerUI = table.Column<long>(type: "bigint", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    Condition = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: true),
                    ConnectionString = table.Column<string>(type: "nvarchar(2048)", maxLength: 2048, nullable: true),
                    KaleidoscopeProjectId = table.Column<int>(type: "int", nullable: false),
                    MinAppVersionUI = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    MaxAppVersionUI = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    KaleidoscopeServerConfirmCode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    IsPublic = table.Column<bool>(type: "bit", nullable: false),
                    IsEnabled = table.Column<bool>(type: "bit", nullable: false),
                    FunctionFlags = table.Column<long>(type: "bigint", nullable: false),
                    Description = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: true),
                    OwnerUserUI = table.Column<long>(type: "bigint", nullable: false),
                    AcceptedTemplateUI = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    KaleidoscopeProjectVersionId = table.Column<long>(type: "bigint", nullable: false),
                    RequireProxy = table.Column<long>(type: "bigint", nullable: false),
                    CreatedByUserUI = table.Column<long>(type: "bigint", nullable: false),
                    LastUsed = table.Column<DateTime>(type: "datetime2", nullable: true)
                },
                constraints: table =>
                {
                    // UI is the only key column, so every Guid must be unique and non-null. The
                    // three foreign keys below all target this column.
                    table.PrimaryKey("PK_ServerMemberTemplates", x => x.UI);
                    // AcceptedTemplateUI may be null. When set, it must hold the UI of an existing
                    // row in this same table. With Restrict, deleting a row fails while any other
                    // row names it here.
                    table.ForeignKey(
                        name: "FK_ServerMemberTemplates_ServerMemberTemplates_AcceptedTemplate~",
                        column: x => x.AcceptedTemplateUI,
                        principalTable: "ServerMemberTemplates",
                        principalColumn: "UI",
                        onDelete: ReferentialAction.Restrict);
                    // MaxAppVersionUI follows the same rule against UI, so a row cannot name a
                    // Guid that has no row yet. The first row inserted must leave all three
                    // reference columns null, or point at itself.
                    table.ForeignKey(
                        name: "FK_ServerMemberTemplates_ServerMemberTemplates_MaxAppVersionUI",
                        column: x => x.MaxAppVersionUI,
                        principalTable: "ServerMemberTemplates",
                        principalColumn: "UI",
                        onDelete: ReferentialAction.Restrict);
                    // MinAppVersionUI is checked the same way. Min and Max are separate keys, so
                    // the database never compares the two values.
                    table.ForeignKey(
                        name: "FK_ServerMemberTemplates_ServerMemberTemplates_MinAppVersionUI",
                        column: x => x.MinAppVersionUI,
                        principalTable: "ServerMemberTemplates",
                        principalColumn: "UI",
                        onDelete: ReferentialAction.Restrict);
                });

            // These indexes are non-unique, so many rows may share one referenced template. They
            // serve lookups by these columns and the Restrict check, which must find referencing
            // rows when a row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_ServerMemberTemplates_AcceptedTemplateUI",
                table: "ServerMemberTemplates",
                column: "AcceptedTemplateUI");

            migrationBuilder.CreateIndex(
                name: "IX_ServerMemberTemplates_MaxAppVersionUI",
                table: "ServerMemberTemplates",
                column: "MaxAppVersionUI");

            migrationBuilder.CreateIndex(
                name: "IX_ServerMemberTemplates_MinAppVersionUI",
                table: "ServerMemberTemplates",
                column: "MinAppVersionUI");
        }

        /// <inheritdoc />
        private void Down_160(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes its three self-referencing keys and three indexes with
            // it, so they need no separate drop steps. All rows are lost.
            migrationBuilder.DropTable(
                name: "ServerMemberTemplates");
        }
    }
}
