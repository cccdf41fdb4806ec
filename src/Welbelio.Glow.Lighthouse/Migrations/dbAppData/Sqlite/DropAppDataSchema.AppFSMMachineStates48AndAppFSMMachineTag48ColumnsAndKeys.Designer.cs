using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable21(CreateTableBuilder<MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates48", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates48_AppFSMMachines48_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation> DefineMachineColumns4(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable18(CreateTableBuilder<MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag48", x => new MachineTagKey<ColumnOperation, ColumnOperation>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMBucketTags48_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag48_AppFSMMachines48_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines48",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
