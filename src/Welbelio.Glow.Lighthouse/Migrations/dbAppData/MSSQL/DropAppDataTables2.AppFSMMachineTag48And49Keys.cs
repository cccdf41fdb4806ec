/*
 * Adds the key constraints for two link tables, AppFSMMachineTag48 and AppFSMMachineTag49, on the
 * table builder passed in from a create-table call. Both methods follow one pattern: a composite
 * primary key on FSMId and TagId, then one cascading foreign key for each of those two columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables2 : Migration
    {
        private sealed partial class AppJobTagTableBuilders
        {
            /// <summary>
            /// Expects a table whose row exposes FSMId and TagId column builders; the constraints
            /// become part of that table's create operation.
            /// </summary>
            internal void AddMachineTag48Keys(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                // The key spans both columns, so a machine can carry many tags but can link to any
                // one tag only once.
                table.PrimaryKey("PK_AppFSMMachineTag48", x => new MachineTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.FSMId, x.TagId));
                // Deleting a row from AppFSMBucketTags48 also deletes its link rows here.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMBucketTags48_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine in AppFSMMachines48 likewise removes its link rows; both
                // principal tables must exist when this table is created.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMMachines48_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Mirrors AddMachineTag48Keys but targets the 49 tables; each constraint name embeds
            /// its table number, which keeps the names distinct in the database.
            /// </summary>
            internal void AddMachineTag49Keys(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag49", x => new MachineTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag49_AppFSMBucketTags49_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags49",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With cascade on both keys, deleting either parent row clears the matching link
                // rows.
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
