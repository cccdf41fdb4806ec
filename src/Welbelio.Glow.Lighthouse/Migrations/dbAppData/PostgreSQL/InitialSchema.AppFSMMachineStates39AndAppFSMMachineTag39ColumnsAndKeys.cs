/*
 * Defines PostgreSQL columns and constraints for two tables in the initial schema: machine states
 * and the machine-to-tag link table. The column method returns a row object of column builders,
 * and the constraint methods take a CreateTableBuilder typed by that row, so a table's columns
 * must exist before its keys are set. Each foreign key cascades, so deleting a parent row removes
 * its dependent rows.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Welbelio.Glow.Lighthouse.AppDataDatabase;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStateTable(CreateTableBuilder<MachineStateRow<
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder,
                ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // Deleting a row in AppFSMMachines39 cascades to every state row whose FSMId
                // points at it.
                table.PrimaryKey("PK_AppFSMMachineStates39", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates39_AppFSMMachines39_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineMachineStateColumns13(ColumnsBuilder table)
            {
                // Defines three columns: a required uuid, a required bigint, and an optional
                // string capped at 16384 characters.
                return new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable11(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                // The composite key allows only one row per FSMId and TagId pair, so a second link
                // between the same machine and tag is rejected.
                table.PrimaryKey("PK_AppFSMMachineTag39", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                // Removing a bucket tag deletes its links to machines.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMBucketTags39_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Removing a machine deletes its tag links, while the tags themselves remain.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag39_AppFSMMachines39_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines39",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
