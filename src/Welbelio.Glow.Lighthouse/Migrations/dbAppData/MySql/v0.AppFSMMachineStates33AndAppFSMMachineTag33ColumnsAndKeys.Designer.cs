using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOp = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable7(CreateTableBuilder<MachineStateRow<ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates33", x => x.Id);
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOp, ColumnOp, ColumnOp> DefineMachineColumns4(ColumnsBuilder table)
            {
                return new MachineTagRow<ColumnOp, ColumnOp, ColumnOp>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void BuildMachineTagTable4(CreateTableBuilder<MachineTagRow<ColumnOp, ColumnOp, ColumnOp>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag33", x => new MachineTagKey<ColumnOp, ColumnOp>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMBucketTags33_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag33_AppFSMMachines33_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines33",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
