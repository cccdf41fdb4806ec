/*
 * Defines the keys, foreign keys and columns that the initial PostgreSQL schema migration uses for
 * the machine-state and machine-tag tables. The column method returns a typed row whose members
 * the table methods then select by lambda to name key and foreign-key columns. The table methods
 * receive a builder already typed by that row and only add constraints to it.
 */
using System;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    using MachineStateColumns = global::MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using MachineTagColumns = global::MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>;
    using MachineTagKeyColumns = global::MachineTagKey<ColumnBuilder, ColumnBuilder>;

    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable8(CreateTableBuilder<MachineStateColumns> table)
            {
                // Machine states are keyed by Id alone, and their FSMId link cascades, so deleting
                // a row in AppFSMMachines46 also deletes its states.
                table.PrimaryKey("PK_AppFSMMachineStates46", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates46_AppFSMMachines46_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagColumns BuildMachineStateColumns4(ColumnsBuilder table)
            {
                // Creates three columns in order: a required uuid, a required bigint and an
                // optional text of at most 16384 characters, passed positionally to the row type.
                return new MachineTagColumns(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void CreateMachineTagsTable3(CreateTableBuilder<MachineTagColumns> table)
            {
                // The composite key on FSMId and TagId lets each tag appear at most once per
                // machine.
                table.PrimaryKey("PK_AppFSMMachineTag46", x => new MachineTagKeyColumns(x.FSMId, x.TagId));
                // Deleting a row in AppFSMBucketTags46 also deletes every link row that points to
                // it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag46_AppFSMBucketTags46_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // A second cascade covers the machine side, so deleting a machine removes its tag
                // links as well.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag46_AppFSMMachines46_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines46",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
