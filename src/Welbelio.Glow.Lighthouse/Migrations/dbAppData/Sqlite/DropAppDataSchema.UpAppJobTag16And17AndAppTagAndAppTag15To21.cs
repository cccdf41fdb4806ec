/*
 * Builds part of a SQLite schema step that adds one tag table, several job-to-tag link tables and
 * several app-to-tag link tables, then indexes the tag side of the links. Up_119 queues its
 * operations on the MigrationBuilder it is given, in order: AppJobQueueTags16 first, then the link
 * tables that point at it or at other numbered tag tables, then the TagId indexes. Most link
 * tables carry two cascading foreign keys, so deleting a job, app or tag row also deletes the
 * matching link rows. Apart from AppJobQueueTags16, every table referenced here comes from outside
 * this method.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite;

public partial class DropAppDataSchema : Migration
{
    /// <summary>
    /// Adds these operations to the builder's list rather than running SQL directly, so list order
    /// is execution order. Each CreateTable must come before the CreateIndex that names its table.
    /// </summary>
    private void Up_119(MigrationBuilder migrationBuilder)
    {
        // Created first because AppJobTag16 and AppTag16 below declare foreign keys whose
        // principal column is this table's Id. Queuing it earlier puts the principal table in
        // place before any link table that references it.
        migrationBuilder.CreateTable("AppJobQueueTags16", table => new
            {
                Id = table.Column<Guid>("TEXT", nullable: false),
                Revision = table.Column<long>("INTEGER", nullable: false),
                Tag = table.Column<string>(maxLength: 16384, nullable: false)
            },
            constraints: table =>
            {
                // Id is the single-column key that the TagId foreign keys in AppJobTag16 and
                // AppTag16 point to.
                table.PrimaryKey("PK_AppJobQueueTags16", x => x.Id);
            });

        // Links jobs in AppJobs16 to tags in AppJobQueueTags16. Each row is one job–tag pair, and
        // Revision sits alongside the pair as a plain INTEGER column.
        migrationBuilder.CreateTable("AppJobTag16", table => new
            {
                JobId = table.Column<Guid>("TEXT", nullable: false),
                Revision = table.Column<long>("INTEGER", nullable: false),
                TagId = table.Column<string>("TEXT", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                // The composite key (JobId, TagId) rejects a second row for the same job and tag.
                // Because JobId leads, its backing index also serves lookups by JobId alone.
                table.PrimaryKey("PK_AppJobTag16", x => new { x.JobId, x.TagId });
                // With cascade delete, removing a tag row from AppJobQueueTags16 removes every
                // link row that names it. SQLite applies this only while foreign-key enforcement
                // is on for the connection.
                table.ForeignKey(
                    name: "FK_AppJobTag16_AppJobQueueTags16_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Removing a job from AppJobs16 cascades to its tag links. AppJobs16 is not
                // created in this method.
                table.ForeignKey(
                    name: "FK_AppJobTag16_AppJobs16_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same layout as AppJobTag16, but it pairs AppJobs17 with AppJobQueueTags17. Both
        // principal tables have to be in the schema already.
        migrationBuilder.CreateTable("AppJobTag17", table => new
            {
                JobId = table.Column<Guid>("TEXT", nullable: false),
                Revision = table.Column<long>("INTEGER", nullable: false),
                TagId = table.Column<string>("TEXT", maxLength: 16384, nullable: true)
            },
            constraints: table =>
            {
                // As with AppJobTag16, the key puts JobId first, so only TagId needs its own index
                // further down.
                table.PrimaryKey("PK_AppJobTag17", x => new { x.JobId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppJobTag17_AppJobQueueTags17_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags17",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppJobTag17_AppJobs17_JobId",
                    column: x => x.JobId,
                    principalTable: "AppJobs17",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Declares the same three columns as the other job-tag tables, with no constraints block.
        migrationBuilder.CreateTable("AppJobTag18", table => new
            {
                JobId = table.Column<Guid>("TEXT", nullable: false),
                Revision = table.Column<long>("INTEGER", nullable: false),
                TagId = table.Column<string>("TEXT", maxLength: 16384, nullable: true)
            });

        // The un-numbered app-to-tag link. Unlike the numbered AppTag tables, its tag foreign key
        // points at AppJobQueueTags14.
        migrationBuilder.CreateTable("AppTag", table => new
            {
                AppId = table.Column<Guid>("TEXT", nullable: false),
                TagId = table.Column<Guid>("TEXT", nullable: false)
            },
            constraints: table =>
            {
                // The composite key (AppId, TagId) holds each app–tag pair at most once and covers
                // lookups by AppId. Lookups by TagId rely on IX_AppTag_TagId below.
                table.PrimaryKey("PK_AppTag", x => new { x.AppId, x.TagId });
                // Deleting a tag in AppJobQueueTags14 cascades here. The database has to find
                // every AppTag row with that TagId, which the TagId index makes cheap.
                table.ForeignKey(
                    name: "FK_AppTag_AppJobQueueTags14_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags14",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Every AppTag table has a cascade from Apps, so deleting one app clears its rows
                // from all of them at once.
                table.ForeignKey(
                    name: "FK_AppTag_Apps_AppId",
                    column: x => x.AppId,
                    principalTable: "Apps",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // From here to AppTag21, each table N follows one pattern: AppId to Apps and TagId to
        // AppJobQueueTagsN, both cascading. For example, AppTag15 uses AppJobQueueTags15.
        migrationBuilder.CreateTable("AppTag15", table => new
        {
            AppId = table.Column<Guid>("TEXT", nullable: false),
            TagId = table.Column<Guid>("TEXT", nullable: false)
        },
        constraints: table =>
        {
            table.PrimaryKey("PK_AppTag15", x => new { x.AppId, x.TagId });
            table.ForeignKey(
                name: "FK_AppTag15_AppJobQueueTags15_TagId",
                column: x => x.TagId,
                principalTable: "AppJobQueueTags15",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
            table.ForeignKey(
                name: "FK_AppTag15_Apps_AppId",
                column: x => x.AppId,
                principalTable: "Apps",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        });

        // AppTag16 is the only numbered app-tag table whose tag principal, AppJobQueueTags16, is
        // created earlier in this method.
        migrationBuilder.CreateTable("AppTag16", table => new
            {
                AppId = table.Column<Guid>("TEXT", nullable: false),
                TagId = table.Column<Guid>("TEXT", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppTag16", x => new { x.AppId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppTag16_AppJobQueueTags16_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags16",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppTag16_Apps_AppId",
                    column: x => x.AppId,
                    principalTable: "Apps",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Its tag principal, AppJobQueueTags17, is the same table AppJobTag17 references. Deleting
        // one tag there clears links from both tables.
        migrationBuilder.CreateTable("AppTag17", table => new
            {
                AppId = table.Column<Guid>("TEXT", nullable: false),
                TagId = table.Column<Guid>("TEXT", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppTag17", x => new { x.AppId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppTag17_AppJobQueueTags17_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags17",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppTag17_Apps_AppId",
                    column: x => x.AppId,
                    principalTable: "Apps",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Points at AppJobQueueTags18, which is not created in this method.
        migrationBuilder.CreateTable("AppTag18", table => new
            {
                AppId = table.Column<Guid>("TEXT", nullable: false),
                TagId = table.Column<Guid>("TEXT", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppTag18", x => new { x.AppId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppTag18_AppJobQueueTags18_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags18",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppTag18_Apps_AppId",
                    column: x => x.AppId,
                    principalTable: "Apps",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same shape as AppTag18, keyed to AppJobQueueTags19.
        migrationBuilder.CreateTable("AppTag19", table => new
            {
                AppId = table.Column<Guid>("TEXT", nullable: false),
                TagId = table.Column<Guid>("TEXT", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppTag19", x => new { x.AppId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppTag19_AppJobQueueTags19_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags19",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppTag19_Apps_AppId",
                    column: x => x.AppId,
                    principalTable: "Apps",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // Same shape as AppTag18, keyed to AppJobQueueTags20.
        migrationBuilder.CreateTable("AppTag20", table => new
            {
                AppId = table.Column<Guid>("TEXT", nullable: false),
                TagId = table.Column<Guid>("TEXT", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppTag20", x => new { x.AppId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppTag20_AppJobQueueTags20_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags20",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppTag20_Apps_AppId",
                    column: x => x.AppId,
                    principalTable: "Apps",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // The last app-tag table in the sequence, keyed to AppJobQueueTags21.
        migrationBuilder.CreateTable("AppTag21", table => new
            {
                AppId = table.Column<Guid>("TEXT", nullable: false),
                TagId = table.Column<Guid>("TEXT", nullable: false)
            },
            constraints: table =>
            {
                table.PrimaryKey("PK_AppTag21", x => new { x.AppId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppTag21_AppJobQueueTags21_TagId",
                    column: x => x.TagId,
                    principalTable: "AppJobQueueTags21",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppTag21_Apps_AppId",
                    column: x => x.AppId,
                    principalTable: "Apps",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            });

        // The indexes come after every CreateTable because each one needs its table. TagId is the
        // trailing column of the composite key, so the key's index cannot seek on it alone.
        migrationBuilder.CreateIndex(
            name: "IX_AppJobTag16_TagId",
            table: "AppJobTag16",
            column: "TagId");

        migrationBuilder.CreateIndex(
            name: "IX_AppJobTag17_TagId",
            table: "AppJobTag17",
            column: "TagId");

        // Serves the cascade from AppJobQueueTags14 and queries for the apps that carry a given
        // tag.
        migrationBuilder.CreateIndex(
            name: "IX_AppTag_TagId",
            table: "AppTag",
            column: "TagId");

        // One index follows for each numbered AppTag table, from 15 to 21, each on TagId for the
        // same reason as above.
        migrationBuilder.CreateIndex(
            name: "IX_AppTag15_TagId",
            table: "AppTag15",
            column: "TagId");

        migrationBuilder.CreateIndex(
            name: "IX_AppTag16_TagId",
            table: "AppTag16",
            column: "TagId");

        migrationBuilder.CreateIndex(
            name: "IX_AppTag17_TagId",
            table: "AppTag17",
            column: "TagId");

        migrationBuilder.CreateIndex(
            name: "IX_AppTag18_TagId",
            table: "AppTag18",
            column: "TagId");

        migrationBuilder.CreateIndex(
            name: "IX_AppTag19_TagId",
            table: "AppTag19",
            column: "TagId");

        migrationBuilder.CreateIndex(
            name: "IX_AppTag20_TagId",
            table: "AppTag20",
            column: "TagId");

        // This is the last operation queued, after which every link table declared with a key also
        // has its TagId side indexed.
        migrationBuilder.CreateIndex(
            name: "IX_AppTag21_TagId",
            table: "AppTag21",
            column: "TagId");
    }
}
