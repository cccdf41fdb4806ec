/*
 * Creates the SQL Server table AppFSMMachines47 as one step of the partial DropAppDataTables
 * migration, declaring its columns, its identity primary key and a cascading foreign key to
 * AppFSMBuckets47. That bucket table must already exist when this runs, because SQL Server rejects
 * a foreign key whose referenced table is absent.
 */
#pragma warning disable CA1814

using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    /// <inheritdoc />
    public partial class DropAppDataTables : Migration
    {
        /// <inheritdoc />
        private void Up_243(MigrationBuilder migrationBuilder)
        {
            // Properties prefixed with an underscore take their real column names from the name
            // argument, so _Name becomes column Name. Columns declared without a name argument
            // keep their property names, such as Env_ExecID and ExecData_WakePort. Id is a bigint
            // identity that starts at 1 and steps by 1. Owner and BucketId are the only nullable
            // columns. ExecData_WakePasscode is capped at 450 characters, while the other text
            // columns are nvarchar(max).
            migrationBuilder.CreateTable(
                name: "AppFSMMachines47",
                columns: table => new
                {
                    Id = table.Column<ulong>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    _Name = table.Column<string>(name: "Name", type: "nvarchar(max)", nullable: false),
                    _DefaultState = table.Column<string>(name: "DefaultState", type: "nvarchar(max)", nullable: false),
                    _Owner = table.Column<string>(name: "Owner", type: "nvarchar(max)", nullable: true),
                    _TargetObjectTypeId = table.Column<int>(name: "TargetObjectTypeId", type: "int", nullable: false),
                    _Visibility = table.Column<byte>(name: "Visibility", type: "tinyint", nullable: false),
                    _Description = table.Column<string>(name: "Description", type: "nvarchar(max)", nullable: false),
                    _SupportedVerbs = table.Column<string>(name: "SupportedVerbs", type: "nvarchar(max)", nullable: false),
                    _Timeout = table.Column<int>(name: "Timeout", type: "int", nullable: false),
                    _TimeoutMode = table.Column<int>(name: "TimeoutMode", type: "int", nullable: false),
                    _RetryCount = table.Column<int>(name: "RetryCount", type: "int", nullable: false),
                    _RetryInterval = table.Column<TimeSpan>(name: "RetryInterval", type: "time", nullable: false),
                    _RetryTimeout = table.Column<TimeSpan>(name: "RetryTimeout", type: "time", nullable: false),
                    _RetryTimeoutCountdownMode = table.Column<int>(name: "RetryTimeoutCountdownMode", type: "int", nullable: false),
                    BucketId = table.Column<ulong>(type: "bigint", nullable: true),
                    _CreatedMachines = table.Column<string>(name: "CreatedMachines", type: "nvarchar(max)", nullable: false),
                    _NotificationDefinitions = table.Column<string>(name: "NotificationDefinitions", type: "nvarchar(max)", nullable: false),
                    Env_ExecID = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ExecData_WakePort = table.Column<int>(type: "int", nullable: false),
                    ExecData_WakePasscode = table.Column<string>(type: "nvarchar(450)", nullable: false),
                    ExecData_LastExceptions = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    // The key lambdas refer to the anonymous type's property names (Id, BucketId),
                    // not to the renamed column names.
                    table.PrimaryKey("PK_AppFSMMachines47", x => x.Id);
                    // Because of the cascade, deleting a bucket row also deletes every machine row
                    // whose BucketId points to it. Rows with a null BucketId belong to no bucket
                    // and are never removed this way.
                    table.ForeignKey(
                        name: "FK_AppFSMMachines47_AppFSMBuckets47_BucketId",
                        column: x => x.BucketId,
                        principalTable: "AppFSMBuckets47",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
