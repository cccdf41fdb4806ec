/*
 * Supplies SQLite schema pieces for an Entity Framework Core migration: the column set of a
 * machine tag table, plus the primary and foreign keys of the machine state and machine tag
 * tables. The column method builds three AddColumnOperation builders and packs them into a
 * MachineTagRow. The tag-table method then refers to that row's properties when declaring its
 * composite key and its two foreign keys. Every foreign key cascades deletes from its principal
 * table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using Column = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// Sets the single-column primary key on Id and links FSMId to AppFSMMachines49, so
            /// deleting a machine also deletes its states.
            /// </summary>
            internal void CreateMachineStatesTable13(CreateTableBuilder<MachineStateRow<Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates49", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates49_AppFSMMachines49_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Returns the three tag-table columns in FSMId, TagId, Value order, matching the
            /// MachineTagRow constructor.
            /// </summary>
            internal MachineTagRow<Column, Column, Column> DefineMachineStateColumns16(ColumnsBuilder table)
            {
                Column fsmId = table.Column<Guid>(type: "TEXT", nullable: false);
                Column tagId = table.Column<long>(type: "INTEGER", nullable: false);
                // Value is optional text capped at 16384 characters, though SQLite does not
                // enforce a length on TEXT columns.
                Column value = table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true);
                return new MachineTagRow<Column, Column, Column>(fsmId, tagId, value);
            }

            internal void CreateMachineTagsTable4(CreateTableBuilder<MachineTagRow<Column, Column, Column>> table)
            {
                // The key is composite, so each pair of FSMId and TagId can appear only once,
                // meaning a machine holds a given tag at most once.
                table.PrimaryKey("PK_AppFSMMachineTag49", x => new MachineTagKey<Column, Column>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag49_AppFSMBucketTags49_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both cascades in place, a tag row disappears when either its bucket tag or
                // its machine is deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag49_AppFSMMachines49_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
