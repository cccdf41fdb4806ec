/*
 * Creates the PostgreSQL table for machine records, each tied to one bucket row, as part of the
 * InitialSchema migration. All columns, the key and the bucket link are declared in a single
 * CreateTable call on the MigrationBuilder passed in. Identifiers and type names are capped at 512
 * characters, schedule-like settings such as cron, repeat and schedule are unbounded text, and
 * every flag and count is required. The bucket table must already exist when this runs, because
 * the foreign key refers to it.
 */
using System;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// As a partial void method, this body runs only where another part of the class calls
        /// AfterUp; with no body, C# drops those calls.
        /// </summary>
        partial void AfterUp(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Columns marked nullable: false reject rows without a value. RemoteComparisonSyncTime
            // is a timestamp without time zone, so no offset is stored and readers must agree on
            // the zone.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines4",
                columns: table => new
                {
                    Id = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                    Enabled = table.Column<bool>(type: "boolean", nullable: false),
                    BucketId = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                    ControllerType = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                    ControllerTypeAssembly = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                    name = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                    description = table.Column<string>(type: "text", nullable: true),
                    cron = table.Column<string>(type: "text", nullable: true),
                    repeat = table.Column<string>(type: "text", nullable: true),
                    schedule = table.Column<string>(type: "text", nullable: true),
                    Checked = table.Column<bool>(type: "boolean", nullable: false),
                    ValidationDashboardMachineId = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: true),
                    ParallelStepCount = table.Column<int>(type: "integer", nullable: false),
                    MaxRunning = table.Column<int>(type: "integer", nullable: false),
                    MachineType = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: false),
                    LogRetain = table.Column<int>(type: "integer", nullable: false),
                    ToSync = table.Column<bool>(type: "boolean", nullable: false),
                    IsSyncUpToDate = table.Column<bool>(type: "boolean", nullable: false),
                    LogFilter = table.Column<string>(type: "text", nullable: true),
                    LockDown = table.Column<bool>(type: "boolean", nullable: false),
                    IsRemote = table.Column<bool>(type: "boolean", nullable: false),
                    RemoteSource = table.Column<string>(type: "text", nullable: true),
                    RemoteComparison = table.Column<string>(type: "text", nullable: true),
                    RemoteComparisonSyncTime = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    // Id is the only key column, so no two machines can share an identifier.
                    table.PrimaryKey("PK_AppFSMMachines4", x => x.Id);
                    // Cascade deletes a bucket's machines with it, while NoAction refuses to
                    // change a bucket Id that machines still reference. Since BucketId is
                    // non-nullable, every machine needs an existing bucket.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines4_AppFSMBuckets4_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets4",
                        principalColumn: "Id",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade,
                        onUpdate: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.NoAction);
                });
        }
    }
}
