/*
 * Supplies the callbacks that an Entity Framework Core migration for SQLite uses to shape two
 * tables. One method builds the three column definitions for the machine-tag row. The other two
 * methods set the primary and foreign keys for the machine-states and machine-tag tables.
 */
#pragma warning disable CS1591

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Col = Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>;

namespace Welbelio.Glow.Lighthouse.Migrations.dbAppData.Sqlite
{
    /// <inheritdoc />
    public partial class DropAppDataSchema : Migration
    {
        private sealed partial class ColumnDefinitions
        {
            internal void BuildMachineStatesTable13(CreateTableBuilder<MachineStateRow<Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col, Col>> table)
            {
                table.PrimaryKey("PK_AppFSMMachineStates36", x => x.Id);
                // Cascade delete means that removing a row from AppFSMMachines36 also removes
                // every state row that points to it through FSMId.
                table.ForeignKey(
                    name: "FK_AppFSMMachineStates36_AppFSMMachines36_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Builds a GUID stored as TEXT, a long stored as INTEGER and an optional string of at
            /// most 16384 characters, in the positional order that the MachineTagRow constructor
            /// expects.
            /// </summary>
            internal MachineTagRow<Col, Col, Col> DefineMachineStateColumns10(ColumnsBuilder table)
            {
                return new MachineTagRow<Col, Col, Col>(
                    table.Column<Guid>(type: "TEXT", nullable: false),
                    table.Column<long>(type: "INTEGER", nullable: false),
                    table.Column<string>(type: "TEXT", maxLength: 16384, nullable: true));
            }

            internal void BuildMachineTagTable10(CreateTableBuilder<MachineTagRow<Col, Col, Col>> table)
            {
                // The composite key lets each FSMId and TagId pair appear only once.
                table.PrimaryKey("PK_AppFSMMachineTag36", x => new MachineTagKey<Col, Col>(x.FSMId, x.TagId));
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag36_AppFSMBucketTags36_TagId",
                    column: x => x.TagId,
                    principalTable: "AppFSMBucketTags36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
                // With both cascades in place, deleting either the tag or the machine removes the
                // link row.
                table.ForeignKey(
                    name: "FK_AppFSMMachineTag36_AppFSMMachines36_FSMId",
                    column: x => x.FSMId,
                    principalTable: "AppFSMMachines36",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
#pragma warning restore CS1591
