/*
 * Creates the AppFSMMachines20 and AppFSMManagers20 SQLite tables with their keys and indexes in
 * the forward step, and drops them in the reverse step. Up_156 builds machines before managers
 * because each manager row references a machine. Machines in turn reference AppFSMBuckets20, which
 * must already exist when Up_156 runs. Down_156 removes the tables in the opposite order, so no
 * table is dropped while another still points at it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_156(MigrationBuilder migrationBuilder)
        {
            #region AppFSMMachines20

            // Each machine row pairs a nullable implementation id with a non-null text data column
            // for five roles (condition, job, two exit strategies, pipeline interface). An insert
            // must therefore supply a string, even an empty one, where the id is null. The Sqlite
            // autoincrement annotation makes Id an AUTOINCREMENT key, so SQLite does not reuse ids
            // of deleted rows.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines20",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BucketId = table.Column<long>(type: "INTEGER", nullable: true),
                    UID = table.Column<string>(type: "TEXT", nullable: false),
                    ExecTimeoutSec = table.Column<double>(type: "REAL", nullable: false),
                    DelayStart = table.Column<bool>(type: "INTEGER", nullable: false),
                    ParallelismLimit = table.Column<int>(type: "INTEGER", nullable: false),
                    ConditionImplementationId = table.Column<int>(type: "INTEGER", nullable: true),
                    ConditionImplementationData = table.Column<string>(type: "TEXT", nullable: false),
                    JobImplementationId = table.Column<int>(type: "INTEGER", nullable: true),
                    JobImplementationData = table.Column<string>(type: "TEXT", nullable: false),
                    JobExitStrategyImplementationId = table.Column<int>(type: "INTEGER", nullable: true),
                    JobExitStrategyImplementationData = table.Column<string>(type: "TEXT", nullable: false),
                    JobSecondaryExitStrategyImplementationId = table.Column<int>(type: "INTEGER", nullable: true),
                    JobSecondaryExitStrategyImplementationData = table.Column<string>(type: "TEXT", nullable: false),
                    PipelineInterfaceImplementationId = table.Column<int>(type: "INTEGER", nullable: true),
                    PipelineInterfaceImplementationData = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMMachines20", x => x.Id);
                    // Deleting a bucket cascades to its machines. BucketId is nullable, so a
                    // machine may also exist with no bucket, and the constraint is not checked for
                    // that row.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines20_AppFSMBuckets20_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets20",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Indexes the foreign key, so finding a bucket's machines, including during a
            // cascading delete, avoids a full table scan.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines20_BucketId",
                table: "AppFSMMachines20",
                column: "BucketId");

            // UID is required and unique, so inserting a second machine with the same UID fails.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMMachines20_UID",
                table: "AppFSMMachines20",
                column: "UID",
                unique: true);

            #endregion

            #region AppFSMManager20

            // A manager row holds the run arguments, an integer State, progress JSON and error
            // fields. Only ERR_ExecStart may be null among the error fields.
            migrationBuilder.CreateTable(
                name: "AppFSMManagers20",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    MachineId = table.Column<long>(type: "INTEGER", nullable: true),
                    Arguments = table.Column<string>(type: "TEXT", nullable: false),
                    State = table.Column<int>(type: "INTEGER", nullable: false),
                    ProgressJsonData = table.Column<string>(type: "TEXT", nullable: false),
                    ERR_ExecStart = table.Column<int>(type: "INTEGER", nullable: true),
                    ERR_Message = table.Column<string>(type: "TEXT", nullable: false),
                    ERR_Details = table.Column<string>(type: "TEXT", nullable: false),
                    UID = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AppFSMManagers20", x => x.Id);
                    // No onDelete is given, so the default NoAction applies instead of a cascade.
                    // Unlike the bucket link, deleting a machine that managers still reference is
                    // rejected while foreign keys are enforced.
                    table.ForeignKey(
                        name: "FK_AppFSMManagers20_AppFSMMachines20_MachineId",
                        column: x => x.MachineId,
                        principalTable: "AppFSMMachines20",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateIndex(
                name: "IX_AppFSMManagers20_MachineId",
                table: "AppFSMManagers20",
                column: "MachineId");

            // The index is unique but the column is nullable. SQLite treats NULLs as distinct, so
            // many managers may have a null UID, but two with the same non-null UID conflict.
            migrationBuilder.CreateIndex(
                name: "IX_AppFSMManagers20_UID",
                table: "AppFSMManagers20",
                column: "UID",
                unique: true);

            #endregion
        }

        /// <inheritdoc />
        private void Down_156(MigrationBuilder migrationBuilder)
        {
            // Managers are dropped first because they reference machines.
            migrationBuilder.DropTable(
                name: "AppFSMManagers20");

            // Dropping machines last leaves no remaining table with a foreign key pointing at
            // them.
            migrationBuilder.DropTable(
                name: "AppFSMMachines20");
        }
    }
}
