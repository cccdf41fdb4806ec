/*
 * Moves the PostgreSQL application-data schema one step forward and back, applying the same
 * changes to three parallel table sets with the suffixes 34, 35 and 36. Up changes the NotBefore
 * and NotAfter columns of each AppServerKeysCertificates table from TIMESTAMP to date. It changes
 * the three version columns of each AppDbHistory table from CHAR to varchar(20). It then creates
 * an AppJobTag link table for each set, pairing rows of AppJobs with rows of AppJobQueueTags. Down
 * drops the link tables and restores the earlier column types. Up needs the AppJobs and
 * AppJobQueueTags tables of the same suffix to exist already, because the new foreign keys point
 * at their Id columns.
 */
#pragma warning disable CS8618

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    /// <inheritdoc />
    [DbContext(typeof(dbAppDataSchemaContext_PostgreSQL))]
    [Migration("20250704054116_v1")]
    public partial class AddAppJobTags : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A PostgreSQL date column keeps only the calendar day, so any time of day stored in
            // NotAfter is dropped by this change. The CLR type is DateOnly before and after, so
            // only the store type differs.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotAfter",
                table: "AppServerKeysCertificates34",
                type: "date",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "TIMESTAMP");

            // NotBefore gets the same conversion. Afterwards both columns compare by whole days,
            // so a NotBefore and a NotAfter on the same day are equal.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotBefore",
                table: "AppServerKeysCertificates34",
                type: "date",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "TIMESTAMP");

            // The type string and maxLength both say 20, so the model and the column agree. Once
            // this runs, PostgreSQL rejects a later write of a longer value to this column instead
            // of storing it.
            migrationBuilder.AlterColumn<string>(
                name: "LogicalDbVersion",
                table: "AppDbHistory34",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            // GlowSqlVersion gets the same change to varchar(20) as LogicalDbVersion above.
            migrationBuilder.AlterColumn<string>(
                name: "GlowSqlVersion",
                table: "AppDbHistory34",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            // DatabaseVersion is the last of the three version columns in AppDbHistory34. The
            // blocks for the 35 and 36 sets below repeat these five changes column for column.
            migrationBuilder.AlterColumn<string>(
                name: "DatabaseVersion",
                table: "AppDbHistory34",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            // The 35 set receives exactly the five column changes made to the 34 set, in the same
            // order.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotAfter",
                table: "AppServerKeysCertificates35",
                type: "date",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "TIMESTAMP");

            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotBefore",
                table: "AppServerKeysCertificates35",
                type: "date",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "TIMESTAMP");

            migrationBuilder.AlterColumn<string>(
                name: "LogicalDbVersion",
                table: "AppDbHistory35",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            migrationBuilder.AlterColumn<string>(
                name: "GlowSqlVersion",
                table: "AppDbHistory35",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            migrationBuilder.AlterColumn<string>(
                name: "DatabaseVersion",
                table: "AppDbHistory35",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            // The 36 set repeats the same five changes. This completes the column edits before any
            // link table is created.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotAfter",
                table: "AppServerKeysCertificates36",
                type: "date",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "TIMESTAMP");

            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotBefore",
                table: "AppServerKeysCertificates36",
                type: "date",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "TIMESTAMP");

            migrationBuilder.AlterColumn<string>(
                name: "LogicalDbVersion",
                table: "AppDbHistory36",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            migrationBuilder.AlterColumn<string>(
                name: "GlowSqlVersion",
                table: "AppDbHistory36",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            migrationBuilder.AlterColumn<string>(
                name: "DatabaseVersion",
                table: "AppDbHistory36",
                type: "varchar(20)",
                maxLength: 20,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "CHAR");

            // Each row links one job to one tag and holds only the two integer keys. A job can
            // therefore carry many tags, and a tag can mark many jobs.
            migrationBuilder.CreateTable(
                name: "AppJobTag34",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key makes each pair unique; for example, inserting JobId 5
                    // with TagId 7 a second time fails. Its index is ordered by JobId first, so it
                    // serves lookups by job.
                    table.PrimaryKey("PK_AppJobTag34", x => new { x.JobId, x.TagId });
                    // Deleting a row from AppJobQueueTags34 also deletes every link row that names
                    // its Id. The jobs those links pointed to stay in place.
                    table.ForeignKey(
                        name: "FK_AppJobTag34_AppJobQueueTags34_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a job from AppJobs34 likewise removes all of its link rows. This
                    // constraint cannot be created unless AppJobs34 already has an Id column.
                    table.ForeignKey(
                        name: "FK_AppJobTag34_AppJobs34_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs34",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This table has the same shape as AppJobTag34 but points only at the 35 job and tag
            // tables. No foreign key crosses from one set to another.
            migrationBuilder.CreateTable(
                name: "AppJobTag35",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is (JobId, TagId), the same as in the 34 set, so a duplicate pair is
                    // rejected here too.
                    table.PrimaryKey("PK_AppJobTag35", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag35_AppJobQueueTags35_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag35_AppJobs35_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs35",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The link table for the 36 set is built the same way and references only the 36
            // tables.
            migrationBuilder.CreateTable(
                name: "AppJobTag36",
                columns: table => new
                {
                    JobId = table.Column<int>(type: "INTEGER", nullable: false),
                    TagId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key again forbids a repeated job-tag pair.
                    table.PrimaryKey("PK_AppJobTag36", x => new { x.JobId, x.TagId });
                    table.ForeignKey(
                        name: "FK_AppJobTag36_AppJobQueueTags36_TagId",
                        column: x => x.TagId,
                        principalTable: "AppJobQueueTags36",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_AppJobTag36_AppJobs36_JobId",
                        column: x => x.JobId,
                        principalTable: "AppJobs36",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The primary key index starts with JobId, so it cannot find rows by TagId alone. This
            // index serves queries by tag and lets a cascade delete from the tag table find the
            // matching link rows.
            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag34_TagId",
                table: "AppJobTag34",
                column: "TagId");

            // This is the same TagId index for the 35 link table.
            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag35_TagId",
                table: "AppJobTag35",
                column: "TagId");

            // This is the same TagId index for the 36 link table, and it is the last step of Up.
            migrationBuilder.CreateIndex(
                name: "IX_AppJobTag36_TagId",
                table: "AppJobTag36",
                column: "TagId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down removes the link tables first. Each drop takes its keys, foreign keys and TagId
            // index with it and discards every job-tag link. The job and tag tables they
            // referenced are not touched.
            migrationBuilder.DropTable(
                name: "AppJobTag34");

            // Dropping AppJobTag35 has no effect on the 34 or 36 sets.
            migrationBuilder.DropTable(
                name: "AppJobTag35");

            // This is the last table drop; the remaining steps only restore column types.
            migrationBuilder.DropTable(
                name: "AppJobTag36");

            // Going back to TIMESTAMP turns each date into midnight of that day. The time of day
            // removed by Up is not recovered.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotAfter",
                table: "AppServerKeysCertificates34",
                type: "TIMESTAMP",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "date");

            // NotBefore returns to TIMESTAMP in the same way, with every value at midnight.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotBefore",
                table: "AppServerKeysCertificates34",
                type: "TIMESTAMP",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "date");

            // oldType and oldMaxLength describe the varchar(20) column being replaced, mirroring
            // the type and maxLength that Up set.
            migrationBuilder.AlterColumn<string>(
                name: "LogicalDbVersion",
                table: "AppDbHistory34",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            // GlowSqlVersion returns to CHAR in the same way.
            migrationBuilder.AlterColumn<string>(
                name: "GlowSqlVersion",
                table: "AppDbHistory34",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            // DatabaseVersion finishes the reversal for the 34 set.
            migrationBuilder.AlterColumn<string>(
                name: "DatabaseVersion",
                table: "AppDbHistory34",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            // The 35 set is reversed with the same five steps as the 34 set.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotAfter",
                table: "AppServerKeysCertificates35",
                type: "TIMESTAMP",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "date");

            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotBefore",
                table: "AppServerKeysCertificates35",
                type: "TIMESTAMP",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "date");

            migrationBuilder.AlterColumn<string>(
                name: "LogicalDbVersion",
                table: "AppDbHistory35",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            migrationBuilder.AlterColumn<string>(
                name: "GlowSqlVersion",
                table: "AppDbHistory35",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            migrationBuilder.AlterColumn<string>(
                name: "DatabaseVersion",
                table: "AppDbHistory35",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            // The 36 set is reversed with the same five steps.
            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotAfter",
                table: "AppServerKeysCertificates36",
                type: "TIMESTAMP",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "date");

            migrationBuilder.AlterColumn<DateOnly>(
                name: "NotBefore",
                table: "AppServerKeysCertificates36",
                type: "TIMESTAMP",
                nullable: false,
                oldClrType: typeof(DateOnly),
                oldType: "date");

            migrationBuilder.AlterColumn<string>(
                name: "LogicalDbVersion",
                table: "AppDbHistory36",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            migrationBuilder.AlterColumn<string>(
                name: "GlowSqlVersion",
                table: "AppDbHistory36",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);

            // This is the last step of Down. After it, the columns of all three sets are back to
            // the types they had before Up, and no link tables remain.
            migrationBuilder.AlterColumn<string>(
                name: "DatabaseVersion",
                table: "AppDbHistory36",
                type: "CHAR",
                nullable: false,
                oldClrType: typeof(string),
                oldType: "varchar(20)",
                oldMaxLength: 20);
        }
    }
}
