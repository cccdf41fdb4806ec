using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnBuilder = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable14(CreateTableBuilder<MachineStateRow<ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates44", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates44_AppFSMMachines44_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder> DefineColumns45(ColumnsBuilder table) => new MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>(table.Column<Guid>(type: "uuid", nullable: false), table.Column<long>(type: "bigint", nullable: false), table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));

            internal void BuildMachineTagTable13(CreateTableBuilder<MachineTagRow<ColumnBuilder, ColumnBuilder, ColumnBuilder>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag44", x => new MachineTagKey<ColumnBuilder, ColumnBuilder>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag44_AppFSMBucketTags44_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag44_AppFSMMachines44_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines44",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
