/*
 * Supplies the keys, foreign keys and columns for two PostgreSQL tables that this migration
 * creates: a machine-states table and a machine-tag link table. The two configure methods act as
 * constraint callbacks on table builders, and the column method builds the three columns of the
 * tag table. Every foreign key here cascades on delete and takes no action on update, so removing
 * a parent row also removes the rows that depend on it.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            /// <summary>
            /// The row type holds eighteen column builders, but only Id and FSMId are used here to
            /// set the keys.
            /// </summary>
            internal void ConfigureMachineStates(CreateTableBuilder<MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates45", x => x.Id);
                // Deleting a row in AppFSMMachines45 deletes its states. PostgreSQL needs
                // AppFSMMachines45 to exist before this constraint can be created.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates45_AppFSMMachines45_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines45",
                    principalColumn: "Id",
                    principalSchema: null,
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation> DefineMachineStateColumns15(ColumnsBuilder table)
            {
                // The columns are passed by position, so their order must match the constructor
                // parameters of MachineTagRow. The uuid and bigint columns are required, and the
                // text column allows null and holds up to 16384 characters.
                return new MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void ConfigureMachineTagTable6(CreateTableBuilder<MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                // The key spans FSMId and TagId together, so a machine can carry a given tag only
                // once.
                table.PrimaryKey("PK_AppFSMMachineTag45", x => new MachineTagKey<ColumnOperation, ColumnOperation>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMBucketTags45_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags45",
                    principalColumn: "Id",
                    principalSchema: null,
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
                // Deleting either parent, a machine or a bucket tag, removes its link rows.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag45_AppFSMMachines45_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines45",
                    principalColumn: "Id",
                    principalSchema: null,
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
