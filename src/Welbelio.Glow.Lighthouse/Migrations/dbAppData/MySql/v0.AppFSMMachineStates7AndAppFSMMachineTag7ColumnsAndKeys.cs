using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Column = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.MySql
{
    using MachineStateTable = global::MachineStateRow<Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column, Column>;
    using MachineTagTable = global::MachineTagRow<Column, Column, Column>;
    using MachineTagTableKey = global::MachineTagKey<Column, Column>;

    public partial class v0 : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void ConfigureMachineStateKeys_v0_145(CreateTableBuilder<MachineStateTable> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates7", x => x.Id);
                // Deleting a machine in AppFSMMachines7 also deletes its saved states, so no state
                // row outlives its machine.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates7_AppFSMMachines7_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagTable BuildMachineStateColumns(ColumnsBuilder table)
            {
                // The Guid is stored as its 36-character text form (32 hex digits plus 4 hyphens),
                // all ASCII, so an ASCII collation suffices. Only the text column needs utf8mb4.
                return new MachineTagTable(
                    table.Column<Guid>(type: "char(36)", nullable: false, collation: "ascii_general_ci"),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true)
                        .Annotation("MySql:CharSet", "utf8mb4"));
            }

            internal void ConfigureMachineTagKeys(CreateTableBuilder<MachineTagTable> table)
            {
                // The composite key on (FSMId, TagId) lets a tag link to a machine at most once
                // and rejects a duplicate pair.
                table.PrimaryKey("PK_AppFSMMachineTag7", x => new MachineTagTableKey(x.FSMId, x.TagId));
                // Both foreign keys cascade, so deleting either the tag or the machine removes the
                // link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag7_AppFSMBucketTags7_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag7_AppFSMMachines7_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines7",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
