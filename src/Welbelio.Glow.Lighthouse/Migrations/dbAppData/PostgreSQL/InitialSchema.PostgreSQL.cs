/*
 * Sets up part of a PostgreSQL schema migration: the keys of the machine-state table, and the
 * columns and keys of the machine-tag link table. Each configure method takes a CreateTableBuilder
 * typed on a row whose properties are column builders, so lambdas such as x => x.Id pick columns
 * by property. Deleting a machine or a bucket tag cascades to the rows that point at it.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using AddColumn = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStatesTable(CreateTableBuilder<MachineStateRow<AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn, AddColumn>> table)
            {
                // Id must be one of the row's column properties, or the key lambda cannot select
                // it.
                table.PrimaryKey("PK_AppFSMMachineStates15", x => x.Id);
                // Removing a row from AppFSMMachines15 deletes all of its state rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates15_AppFSMMachines15_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<AddColumn, AddColumn, AddColumn> DefineMachineStateColumns2(ColumnsBuilder table)
            {
                // The three builders go to the row constructor in this order, so reordering them
                // changes which property each column becomes. The text column is nullable, capped
                // at 16384 characters.
                return new MachineTagRow<AddColumn, AddColumn, AddColumn>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureMachineTagTable(CreateTableBuilder<MachineTagRow<AddColumn, AddColumn, AddColumn>> table)
            {
                // The composite key allows each machine and tag pair only once, so inserting a
                // duplicate link fails.
                table.PrimaryKey("PK_AppFSMMachineTag15", x => new { x.FSMId, x.TagId });
                // Either side's deletion removes the link rows, so no tag link outlives its tag or
                // machine.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag15_AppFSMBucketTags15_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag15_AppFSMMachines15_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines15",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
