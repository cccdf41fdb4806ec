/*
 * Builds part of the PostgreSQL schema for finite-state machine data: a machine table, a table of
 * states that belong to a machine, and a link table between machines and tags. Up_238 issues the
 * three CreateTable calls in an order where each foreign key's principal table already exists
 * before the table that references it. The tag link table also references AppFSMBucketTags43, so
 * that table must already exist when this method runs. Cascading deletes tie state rows and tag
 * link rows to the lifetime of their machine row.
 */
#region Using Directives

using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#endregion

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        /// <inheritdoc />
        private void Up_238(MigrationBuilder migrationBuilder)
        {
            // Machine rows are keyed by the Guid Id. The bigint FSMId column is a separate value,
            // and the other two tables reference Id, not FSMId. Every string column here is a
            // non-null varchar(16384).
            migrationBuilder.CreateTable (
                name: "AppFSMMachines43",
                columns: table => new
                {
                    Id = table.Column<Guid> (type: "uuid", nullable: false),
                    FSMId = table.Column<long> (type: "bigint", nullable: false),
                    Owner = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    Collection = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    Space = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    BucketName = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    BucketVersion = table.Column<int> (type: "int", nullable: false),
                    AppContextId = table.Column<Guid> (type: "uuid", nullable: false),
                    TaskUuid = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    ExecutingBy = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey ("PK_AppFSMMachines43", x => x.Id);
                });

            // Each state row belongs to one machine through FSMId, a uuid that matches
            // AppFSMMachines43.Id. Structural fields such as Uid, Parent and FullPath are non-null
            // varchar, and the counters and Skipped flag are non-null. Free-form data such as
            // tags, timing, retries and inputs is nullable text with no length limit.
            migrationBuilder.CreateTable (
                name: "AppFSMMachineStates43",
                columns: table => new
                {
                    Id = table.Column<Guid> (type: "uuid", nullable: false),
                    FSMId = table.Column<Guid> (type: "uuid", nullable: false),
                    ExecutorId = table.Column<long> (type: "bigint", nullable: false),
                    Uid = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    DisplayName = table.Column<string> (type: "text", nullable: true),
                    Parent = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    FullPath = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: false),
                    GroupPaths = table.Column<string> (type: "varchar(16384)", maxLength: 16384, nullable: true),
                    RepeatCount = table.Column<int> (type: "int", nullable: false),
                    ConditionID = table.Column<int> (type: "int", nullable: false),
                    ConditionExpression = table.Column<string> (type: "text", nullable: true),
                    Tags = table.Column<string> (type: "text", nullable: true),
                    ResolvedTags = table.Column<string> (type: "text", nullable: true),
                    ParallelsString = table.Column<string> (type: "text", nullable: true),
                    Timing = table.Column<string> (type: "text", nullable: true),
                    Retries = table.Column<string> (type: "text", nullable: true),
                    ErrorHandlingString = table.Column<string> (type: "text", nullable: true),
                    StatesProgress = table.Column<string> (type: "text", nullable: true),
                    Skipped = table.Column<bool> (type: "boolean", nullable: false),
                    ModuleUsed = table.Column<string> (type: "text", nullable: true),
                    Inputs = table.Column<string> (type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey ("PK_AppFSMMachineStates43", x => x.Id);
                    // Inserting a state whose FSMId has no matching machine row fails. Deleting a
                    // machine deletes all of its state rows.
                    table.ForeignKey (
                        name: "FK_AppFSMMachineStates43_AppFSMMachines43_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable (
                name: "AppFSMMachineTag43",
                columns: table => new
                {
                    Id = table.Column<Guid> (type: "uuid", nullable: false),
                    FSMId = table.Column<Guid> (type: "uuid", nullable: false),
                    TagId = table.Column<string> (type: "character varying(16384)", maxLength: 16384, nullable: true)
                },
                constraints: table =>
                {
                    // The key is the pair (FSMId, TagId), so a given tag can be linked to a given
                    // machine only once. The Id column is stored but is not part of the key.
                    table.PrimaryKey ("PK_AppFSMMachineTag43", x => new { x.FSMId, x.TagId });
                    // TagId references AppFSMBucketTags43.Id, so that table must exist before this
                    // CreateTable runs. Deleting a bucket tag deletes every link row that points
                    // to it.
                    table.ForeignKey (
                        name: "FK_AppFSMMachineTag43_AppFSMBucketTags43_TagId",
                        column: x => x.TagId,
                        principalTable: "AppFSMBucketTags43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a machine also deletes its tag links, the same cascade the states
                    // table has.
                    table.ForeignKey (
                        name: "FK_AppFSMMachineTag43_AppFSMMachines43_FSMId",
                        column: x => x.FSMId,
                        principalTable: "AppFSMMachines43",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
