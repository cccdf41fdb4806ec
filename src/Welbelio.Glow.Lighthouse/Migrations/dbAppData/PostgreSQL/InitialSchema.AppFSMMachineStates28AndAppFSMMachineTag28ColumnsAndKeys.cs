/*
 * Supplies parts of the PostgreSQL initial-schema migration for two tables: keys for the
 * machine-states table, and columns plus keys for the machine-tag table. The columns from
 * AddMachineColumns form the row that BuildMachineTagsTable2 then gets as its table.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Col = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

#nullable disable

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.PostgreSQL
{
    public partial class InitialSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable8(CreateTableBuilder<MachineStateRow<Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates28", x => x.Id);
                // Cascade delete means removing a machine in AppFSMMachines28 also removes its
                // states.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates28_AppFSMMachines28_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            internal MachineTagRow<Col, Col, Col> AddMachineColumns(ColumnsBuilder table)
            {
                // Constructor order is a required uuid, a required bigint, then an optional
                // varchar whose length matches maxLength 16384.
                return new MachineTagRow<Col, Col, Col>(
                    table.Column<Guid>(type: "uuid", nullable: false),
                    table.Column<long>(type: "bigint", nullable: false),
                    table.Column<string>(type: "character varying(16384)", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagsTable2(CreateTableBuilder<MachineTagRow<Col, Col, Col>> table)
            {
                // Composite key: each FSMId and TagId pair may appear only once, so a tag can't be
                // linked to one machine twice.
                table.PrimaryKey("PK_AppFSMMachineTag28", x => new { x.FSMId, x.TagId });
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag28_AppFSMBucketTags28_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // Both keys cascade, so a link row goes when either its tag or its machine is
                // deleted.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag28_AppFSMMachines28_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines28",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
