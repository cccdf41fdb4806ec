using System;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using ColumnOperation = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    /// <inheritdoc />
    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void CreateMachineStatesTable13(CreateTableBuilder<MachineStateRow<ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates6", x => x.Id);
                // Deleting a machine cascades to all of its states.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates6_AppFSMMachines6_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation> DefineMachineColumns5(ColumnsBuilder table)
            {
                // The Guid is stored as 36-character text under a case-insensitive ASCII
                // collation. The nullable text column uses utf8mb4 so any Unicode text fits.
                return new MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void CreateMachineTagsTable4(CreateTableBuilder<MachineTagRow<ColumnOperation, ColumnOperation, ColumnOperation>> table)
            {
                // The key pairs FSMId with TagId, so a machine can carry each tag at most once,
                // and inserting the same pair twice fails.
                table.PrimaryKey("PK_AppFSMMachineTag6", x => new MachineTagKey<ColumnOperation, ColumnOperation>(x.FSMId, x.TagId));
                // Deleting a bucket tag removes every machine link to it but leaves the machines
                // themselves.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag6_AppFSMBucketTags6_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Deleting a machine also removes its tag links, so neither table blocks the
                // other's deletes.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag6_AppFSMMachines6_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines6",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
