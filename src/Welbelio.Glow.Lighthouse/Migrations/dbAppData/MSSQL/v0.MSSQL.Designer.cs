#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#pragma warning disable 219, 612, 618

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MSSQL
{
    public partial class DropAppDataTables : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable2(CreateTableBuilder<global::MachineStateRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates1", x => x.Id);
                table.ForeignKey("FK_AppFSMMachineStates1_AppFSMMachines1_FSMId", x => x.FSMId, "AppFSMMachines1", "Id", onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineMachineStateColumns(ColumnsBuilder table)
                => new MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(table.Column<Guid>(type: "uniqueidentifier", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "nvarchar(max)", maxLength: 16384, nullable: true));

            internal void BuildMachineTagTable(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag1", x => new { x.FSMId, x.TagId });
                table.ForeignKey("FK_AppFSMMachineTag1_AppFSMBucketTags1_TagId", x => x.TagId, "AppFSMBucketTags1", "Id", onDelete: ReferentialAction.Cascade);
                table.ForeignKey("FK_AppFSMMachineTag1_AppFSMMachines1_FSMId", x => x.FSMId, "AppFSMMachines1", "Id", onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
