/*
 * Configures EF Core SQLite migration tables for machine states and for machine–tag links, using
 * row types whose properties are column builders. CreateStateTable and CreateMachineTagTable7 add
 * primary and foreign keys inside a create-table builder. DefineMachineColumns supplies three
 * typed column definitions, whose MachineTagRow shape matches the row type that
 * CreateMachineTagTable7 configures.
 */
using System;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Keys the states table on Id. FSMId points to AppFSMMachines33.Id with cascade, so
            /// deleting a machine row also deletes its state rows.
            /// </summary>
            internal void CreateStateTable(CreateTableBuilder<MachineStateRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates33", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// The three columns are passed by position, so their order must match the
            /// MachineTagRow constructor. SQLite stores the Guid as TEXT and the long as INTEGER.
            /// The third column is a nullable TEXT of at most 16384 characters.
            /// </summary>
            internal MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder> DefineMachineColumns(ColumnsBuilder table)
            {
                return new MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagTable7(CreateTableBuilder<MachineTagRow<AddColumnBuilder, AddColumnBuilder, AddColumnBuilder>> table)
            {
                // The composite key on (FSMId, TagId) allows one row per machine–tag pair and
                // rejects duplicates.
                table.PrimaryKey("PK_AppFSMMachineTag33", x => new { x.FSMId, x.TagId });
                // Both foreign keys cascade, so deleting either the bucket tag or the machine
                // removes its link rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMBucketTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
