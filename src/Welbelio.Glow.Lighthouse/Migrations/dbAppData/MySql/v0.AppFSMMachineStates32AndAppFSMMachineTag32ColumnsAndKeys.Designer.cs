using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Welbelio.Glow.Lighthouse.AppDataDatabase;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void AddMachineStateKeys(CreateTableBuilder<MachineStateRow<
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>,
                OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates32", x => x.Id);
                table.ForeignKey("FK_AppFSMMachineStates32_AppFSMMachines32_FSMId", x => x.FSMId, "AppFSMMachines32", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
            }

            internal MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>> DefineColumns46(ColumnsBuilder table)
            {
                return new MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void AddMachineTagKeys(CreateTableBuilder<MachineTagRow<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineTag32", x => new MachineTagKey<OperationBuilder<AddColumnOperation>, OperationBuilder<AddColumnOperation>>(x.FSMId, x.TagId));
                table.ForeignKey("FK_AppFSMMachineTag32_AppFSMBucketTags32_TagId", x => x.TagId, "AppFSMBucketTags32", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
                table.ForeignKey("FK_AppFSMMachineTag32_AppFSMMachines32_FSMId", x => x.FSMId, "AppFSMMachines32", "Id", null, ReferentialAction.NoAction, ReferentialAction.Cascade);
            }
        }
    }
}
