/*
 * Defines part of the migration's column helper for two tables: the keys for the machine-state
 * table, and both the columns and the keys for the machine-tag link table. Each key method gets a
 * table builder typed on the row object that its columns produced, so the key lambdas pick columns
 * through that row's members.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddMachineStateKeys3(CreateTableBuilder<MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The state table is keyed on its single Id column.
                table.PrimaryKey("PK_AppFSMMachineStates30", x => x.Id);
                // With cascade, deleting a row in AppFSMMachines30 also deletes every state row
                // that refers to it.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates30_AppFSMMachines30_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
            /// <summary>
            /// Builds three columns in constructor order: a non-null uuid, a non-null bigint, and a
            /// nullable text column of at most 16384 characters.
            /// </summary>
            internal MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineColumns39(ColumnsBuilder table)
            {
                return new MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(table.Column<System.Guid>(type: "uuid", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }
            internal void AddMachineTagKeys3(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // A composite key over FSMId and TagId lets a machine carry each tag at most once.
                table.PrimaryKey("PK_AppFSMMachineTag30", x => new { x.FSMId, x.TagId });
                // Deleting a bucket tag cascades to remove its links to machines.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag30_AppFSMBucketTags30_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine also cascades to its tag links, so no link row outlives
                // either side.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag30_AppFSMMachines30_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines30",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
