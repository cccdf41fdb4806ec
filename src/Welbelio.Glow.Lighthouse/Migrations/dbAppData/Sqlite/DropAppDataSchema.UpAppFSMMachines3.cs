/*
 * Adds one step to the schema migration: it records, on the given MigrationBuilder, the creation
 * of the SQLite table AppFSMMachines3, which holds one row per machine, each tied to a row of
 * AppFSMBuckets3. Nothing runs against the database here; the operation runs only when the
 * migration is applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        /// <inheritdoc />
        private void Up_177(MigrationBuilder migrationBuilder)
        {
            // Only CreatedBy accepts NULL, so inserts must give every other column a value, though
            // an empty string satisfies the TEXT columns. The DateTimeOffset columns are stored as
            // TEXT and the long columns as INTEGER, since SQLite has no dedicated date type. The
            // Autoincrement annotation stops SQLite from reusing the Id of a deleted row.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines3",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    BucketId = table.Column<long>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    UpdatedAt = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    CreatedBy = table.Column<long>(type: "INTEGER", nullable: true),
                    Nickname = table.Column<string>(type: "TEXT", nullable: false),
                    LockString = table.Column<string>(type: "TEXT", nullable: false),
                    InitializedTime = table.Column<DateTimeOffset>(type: "TEXT", nullable: false),
                    ExtraParams = table.Column<string>(type: "TEXT", nullable: false),
                    ExtraParamsAsJSON = table.Column<string>(type: "TEXT", nullable: false),
                    CurrentExecutedScenes = table.Column<string>(type: "TEXT", nullable: false),
                    CurrentExecutedScenes2 = table.Column<string>(type: "TEXT", nullable: false),
                    MachineOutput = table.Column<string>(type: "TEXT", nullable: false),
                    MachineTriggers = table.Column<string>(type: "TEXT", nullable: false),
                    StateMachine = table.Column<string>(type: "TEXT", nullable: false),
                    ExecutedScenesHistory = table.Column<string>(type: "TEXT", nullable: false),
                    MemoryDictionaryString = table.Column<string>(type: "TEXT", nullable: false),
                    MemoryDictionaryAsJson = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the single-column key that the autoincrement annotation above applies
                    // to.
                    table.PrimaryKey("PK_AppFSMMachines3", x => x.Id);
                    // Every BucketId must match an Id in AppFSMBuckets3. Cascade means that
                    // deleting a bucket row also deletes all machine rows that point to it.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines3_AppFSMBuckets3_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets3",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
