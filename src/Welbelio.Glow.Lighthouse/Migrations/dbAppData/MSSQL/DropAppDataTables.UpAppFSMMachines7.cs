/*
 * Creates the SQL Server table AppFSMMachines7 in one private step of a partial EF Core migration
 * class, so it runs only when other code in the class calls Up_252. Each row is a machine record
 * tied to a bucket row, with timing, counter, circuit-breaker and status columns. Because of its
 * foreign key, AppFSMBuckets7 must already exist when this step runs.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    using System;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Welbelio.Glow.Lighthouse.AppDataDatabase;

    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_252( MigrationBuilder migrationBuilder )
        {
            // The "1, 1" annotation makes Id an identity column seeded at 1 and incremented by 1,
            // so the server assigns 1, 2, 3 to successive rows. Columns with nullable false, such
            // as Deployed, Errors, Fires, MachineIntrfaceAlias and the float durations, must have
            // a value on every insert, while ObjectLabel and the other nullable columns may be
            // left null.
            migrationBuilder.CreateTable(
                name: "AppFSMMachines7",
                columns: table => new
                {
                    Id = table.Column<long>( type: "bigint", nullable: false )
                        .Annotation( "SqlServer:Identity", "1, 1" ),
                    BucketId = table.Column<long>( type: "bigint", nullable: false ),
                    ObjectLabel = table.Column<string>( type: "nvarchar(max)", nullable: true ),
                    Deployed = table.Column<DateTime>( type: "datetime2", nullable: false ),
                    EntryTime = table.Column<DateTime>( type: "datetime2", nullable: true ),
                    LastFireTime = table.Column<DateTime>( type: "datetime2", nullable: true ),
                    LastFireDuration = table.Column<double>( type: "float", nullable: false ),
                    AverageFireTime = table.Column<double>( type: "float", nullable: false ),
                    LastFireId = table.Column<long>( type: "bigint", nullable: true ),
                    ExitTime = table.Column<DateTime>( type: "datetime2", nullable: true ),
                    ExitFireDuration = table.Column<double>( type: "float", nullable: false ),
                    Undeployed = table.Column<DateTime>( type: "datetime2", nullable: true ),
                    Errors = table.Column<long>( type: "bigint", nullable: false ),
                    Fires = table.Column<long>( type: "bigint", nullable: false ),
                    CircuitBreakerStatut = table.Column<int>( type: "int", nullable: false ),
                    CircuitBreakerNext = table.Column<DateTime>( type: "datetime2", nullable: true ),
                    FSMStatut = table.Column<int>( type: "int", nullable: false ),
                    CurrentState = table.Column<long>( type: "bigint", nullable: true ),
                    ExecuteFirstStateOnStartup = table.Column<bool>( type: "bit", nullable: false ),
                    MachineIntrface = table.Column<long>( type: "bigint", nullable: true ),
                    MachineIntrfaceAlias = table.Column<string>( type: "nvarchar(max)", nullable: false ),
                    AdvertiseOnParent = table.Column<bool>( type: "bit", nullable: false ),
                    Id0 = table.Column<long>( type: "bigint", nullable: false )
                },
                constraints: table =>
                {
                    // The key is Id alone. Id0 is a separate non-null column, and nothing here
                    // gives it a key or an index.
                    table.PrimaryKey( "PK_AppFSMMachines7", x => x.Id );
                    // With cascade delete, removing a row from AppFSMBuckets7 also removes every
                    // AppFSMMachines7 row whose BucketId matches it. An insert whose BucketId has
                    // no matching bucket Id fails.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines7_AppFSMBuckets7_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets7",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade );
                } );
        }
    }
}
